/*
 * Gives a property-grid drop-down for choosing a delimiter string from eight named options.
 * EditValue preselects the list item that matches the current string, shows the list through the
 * editor service, and converts the chosen index back to a string. The edSvc field it stores is
 * what lets SelectedIndexChanged close the drop-down as soon as an item is clicked.
 */
using System;
using System.Windows.Forms;
using System.Drawing.Design;
using System.ComponentModel;
using System.Reflection;

using TalroRix;

namespace TalroRix.Sys
{
	/// <summary>
	/// Delimiter editor
	/// </summary>
	[Obfuscation(Exclude=true, ApplyToMembers=true)]
	public class DelimiterEditor : UITypeEditor
	{
		System.Windows.Forms.Design.IWindowsFormsEditorService edSvc = null;


		public DelimiterEditor()
		{

		}

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{

			if (provider != null)
			{
				edSvc = (System.Windows.Forms.Design.IWindowsFormsEditorService)
					provider.GetService(typeof(System.Windows.Forms.Design.IWindowsFormsEditorService));

				if (edSvc != null)
				{
					ListBox list = new ListBox();
					list.Items.AddRange(new object[] {"None", "Tab", "Space", "Comma", "Semicolon", "Colon", "Foreslash", "Backslash"});
					list.Height = list.PreferredHeight;
					list.SelectedIndexChanged += new System.EventHandler(SelectedIndexChanged);

					// A value outside the eight known strings leaves SelectedIndex at -1, so
					// unless the user picks an item the second switch matches nothing and the
					// original value is returned.
					switch ( value.ToString() )
					{
						case "":
							list.SelectedIndex = 0;
							break;
						case "\t":
							list.SelectedIndex = 1;
							break;
						case " ":
							list.SelectedIndex = 2;
							break;
						case ",":
							list.SelectedIndex = 3;
							break;
						case ";":
							list.SelectedIndex = 4;
							break;
						case ":":
							list.SelectedIndex = 5;
							break;
						case "/":
							list.SelectedIndex = 6;
							break;
						case "\\":
							list.SelectedIndex = 7;
							break;
					}

					// DropDownControl blocks until CloseDropDown is called or the user dismisses
					// the list.
					edSvc.DropDownControl(list);

					// Indexes must stay in step with the item order above; for example choosing
					// item 3, Comma, returns ",".
					switch ( list.SelectedIndex )
					{
						case 0:
							value = "";
							break;
						case 1:
							value = "\t";
							break;
						case 2:
							value = " ";
							break;
						case 3:
							value = ",";
							break;
						case 4:
							value = ";";
							break;
						case 5:
							value = ":";
							break;
						case 6:
							value = "/";
							break;
						case 7:
							value = "\\";
							break;
					}
				}
			}

			return value;
		}

		private void SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if ( edSvc != null )
			{
				edSvc.CloseDropDown();
			}
		}

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			return UITypeEditorEditStyle.DropDown;
		}

	}
}
