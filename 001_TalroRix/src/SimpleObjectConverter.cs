/*
 * Design-time type converters for string input. SimpleObjectConverter tries Int32, then Double,
 * then true or false ignoring case, and otherwise keeps the string. NumericInputConverter always
 * produces a double and falls back to 0.0. Both accept strings plus whatever the base converter
 * accepts.
 */
using System;
using System.ComponentModel;
using System.Globalization;

using System.Reflection; //Required for obfuscation
namespace TalroRix
{
	/// <summary>
	/// Summary description for TypeConverters
	/// </summary>
	[Obfuscation(Exclude=true,ApplyToMembers=true)]
	public class SimpleObjectConverter : TypeConverter
	{
		public SimpleObjectConverter(){}

		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
		{
			if(Type.GetTypeCode(sourceType) == TypeCode.String)
				return true;
			return base.CanConvertFrom(context, sourceType);
		}
		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object obj)
		{
			object objReturn = new Object();
			try
			{
				// The culture argument is not used; Convert parses with the current culture. So
				// "1.5" fails as Int32 and becomes the double 1.5, while "abc" fails both and
				// stays a string.
				objReturn = Convert.ChangeType(obj, TypeCode.Int32);
			}
			catch(Exception)
			{
				try
				{
					objReturn = Convert.ChangeType(obj, TypeCode.Double);
				}
				catch
				{
					string str = (string)Convert.ChangeType(obj, TypeCode.String);
					if(str.ToLower() == "true")
						objReturn = true;
					else if(str.ToLower() == "false")
						objReturn = false;
					else
						objReturn = str;
				}
			}
			return objReturn; 
		}
	}
	/// <summary>
	/// This Converter will alllow numeric input into ints, floats, strings etc
	/// </summary>
	public class NumericInputConverter : TypeConverter
	{
		public NumericInputConverter() {}
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
		{
			if(Type.GetTypeCode(sourceType) == TypeCode.String)
				return true;
			return base.CanConvertFrom(context, sourceType);
		}

		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object obj)
		{
			object objReturn = new Object();
			try
			{
				objReturn = Convert.ChangeType(obj, TypeCode.Double);
			}
			catch(Exception)
			{
				// Any text that is not a number, such as "abc", becomes 0.0 instead of raising an
				// error.
				objReturn = 0.0d;
			}
			return objReturn; 
		}
	}
}
