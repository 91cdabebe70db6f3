using System.Reflection;
using System.Runtime.InteropServices;

// The product name is the caption of the program's message boxes (Application.ProductName);
// HelpAboutForm shows it with the version and copyright.
[assembly: AssemblyTitle("USB-500/600 Series Data Logger Software")]
[assembly: AssemblyProduct("USB-500/600 Series Data Logger Software")]
[assembly: AssemblyCompany("Northwind Labs")]
[assembly: AssemblyCopyright("Copyright © Northwind Labs")]
[assembly: ComVisible(false)]
[assembly: AssemblyVersion("1.0.0.0")]
