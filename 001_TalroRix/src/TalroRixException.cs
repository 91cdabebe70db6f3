/*
 * Defines the add-in's exception family: a base exception carrying optional component and property
 * names, and subclasses with fixed messages for non-numeric values, division by zero, null input,
 * scalar-versus-array misuse, wrong array dimension and too-short arrays. Each subclass passes its
 * constant text plus the two names to the base, which stores them and appends the property name to
 * Message; the two array subclasses also carry two integers and append them as well. Serialization
 * writes the names and integers as named entries in GetObjectData and reads them back in the
 * serialization constructors, so the keys must match on both sides. ExceptionNotification is a
 * separate holder that records one exception and a flag saying whether one is set.
 */
using System;

namespace TalroRix
{
	/// <summary>
	/// Base exception class for TalroRix
	/// </summary>
	[Serializable()]
	public class TalroRixException : System.ApplicationException
	{
		/// <summary>
		/// Exposed only through ComponentName; Message never includes it, only the property name.
		/// </summary>
		private string		m_componentName;
		private string		m_propertyName;

		/// <summary>
		/// Leaves both names null.
		/// </summary>
		protected TalroRixException()
		{
		}

		/// <summary>
		/// Both names start empty, so Message returns the base text unchanged.
		/// </summary>
		public TalroRixException(string message) : base(message)
		{
			m_componentName = String.Empty;
			m_propertyName = String.Empty;
		}

		public TalroRixException(string message, string componentName) : base(message)
		{
			m_componentName = componentName;
			m_propertyName = String.Empty;
		}

		/// <summary>
		/// Unlike the other constructors, this one leaves both names null rather than empty.
		/// </summary>
		public TalroRixException(string message, System.Exception inner) : base(message, inner)
		{
		}

		public TalroRixException(string message, string componentName, string propertyName) : base(message)
		{
			m_componentName = componentName;
			m_propertyName = propertyName;
		}

		public TalroRixException(string message, string componentName, string propertyName, System.Exception inner) : base(message, inner)
		{
			m_componentName = componentName;
			m_propertyName = propertyName;
		}

		/// <summary>
		/// Reads the two entries written by GetObjectData; the keys must stay identical to those
		/// passed to AddValue, because a missing entry makes GetString throw during
		/// deserialization.
		/// </summary>
		public TalroRixException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base (info, context)
		{
			m_componentName = info.GetString("ComponentName");
			m_propertyName = info.GetString("PropertyName");
		}

		public string	ComponentName
		{
			get { return m_componentName; }
		}

		public string	PropertyName
		{
			get { return m_propertyName; }
		}

		public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			// Base data is written first so the standard exception fields, such as message and
			// inner exception, are kept alongside the two names.
			base.GetObjectData (info, context);

			info.AddValue("ComponentName", m_componentName);
			info.AddValue("PropertyName", m_propertyName);
		}

		public override string Message
		{
			get
			{
				string propertyName;

				// determine the details of the location of where the exception occurred
				string theMsg = base.Message;

				// Example: base message "Attempted to divide by zero" with property "Width" gives
				// that text, a newline, then "Property Name: Width"; an empty or null property name
				// leaves the text as it is.
				if (!String.IsNullOrEmpty(m_propertyName))
				{
					propertyName = String.Format("Property Name: {0}", m_propertyName);
					theMsg = theMsg + Environment.NewLine + propertyName;
				}
				
				return theMsg;
			}
		}
	}

	/// <summary>
	/// Exception Class for dealing with non-numeric values
	/// </summary>
	[Serializable()]
	public class NonNumericValueExeption : TalroRixException
	{
		private const string	m_cMessage = "A non-numeric value was encountered where a numeric value was expected";

		/// <summary>
		/// cName and pName become the base component and property names, while the message is
		/// always the fixed constant; the other subclasses follow the same pattern.
		/// </summary>
		public NonNumericValueExeption(string cName, string pName) : base(m_cMessage, cName, pName)
		{
		}
		
		public NonNumericValueExeption(string cName, string pName, System.Exception inner) : base(m_cMessage, cName, pName, inner)
		{
		}
		
		protected NonNumericValueExeption(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base (info, context)
		{
		}

	}
	/// <summary>
	/// Exception Class for dealing with divide by zero
	/// </summary>
	[Serializable()]
	public class DivideByZeroExeption : TalroRixException
	{
		private const string	m_cMessage = "Attempted to divide by zero";

		public DivideByZeroExeption(string cName, string pName) : base(m_cMessage, cName, pName)
		{
		}
		
		public DivideByZeroExeption(string cName, string pName, System.Exception inner) : base(m_cMessage, cName, pName, inner)
		{
		}
		
		protected DivideByZeroExeption(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base (info, context)
		{
		}
	}

	/// <summary>
	/// Exception Class for dealing with null arguments
	/// </summary>
	[Serializable()]
	public class ArgumentNullException : TalroRixException
	{
		/// <summary>
		/// Inside namespace TalroRix this name resolves to this class rather than
		/// System.ArgumentNullException, so code here that wants the framework type must qualify
		/// it.
		/// </summary>
		private const string	m_cMessage = "Input value is null";

		public ArgumentNullException(string cName, string pName) : base(m_cMessage, cName, pName)
		{
		}
		
		public ArgumentNullException(string cName, string pName, System.Exception inner) : base(m_cMessage, cName, pName, inner)
		{
		}
		
		protected ArgumentNullException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base (info, context)
		{
		}
	}

	/// <summary>
	/// Exception Class for dealing with attempting to specify a particular item in a scalar variable
	/// </summary>
	[Serializable()]
	public class NotAnArrayException : TalroRixException
	{
		private const string	m_cMessage = "A singular value was encountered where an array was expected";

		public NotAnArrayException(string cName, string pName) : base(m_cMessage, cName, pName)
		{
		}
		
		public NotAnArrayException(string cName, string pName, System.Exception inner) : base(m_cMessage, cName, pName, inner)
		{
		}
		
		protected NotAnArrayException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base (info, context)
		{
		}
	}

	/// <summary>
	/// Exception Class for dealing with arrays of a particular dimension
	/// </summary>
	[Serializable()]
	public class InvalidArrayDimensionException : TalroRixException
	{
		private const string		m_cMessage = "Invalid array dimension";
		private int m_actualDimension;
		private int m_expectedDimension;

		/// <summary>
		/// Swapping actualDimension and expectedDimension at a call site swaps the two lines in
		/// Message.
		/// </summary>
		public InvalidArrayDimensionException(string cName, string pName, int actualDimension, int expectedDimension) : base(m_cMessage, cName, pName)
		{
			m_actualDimension = actualDimension;
			m_expectedDimension = expectedDimension;
		}
		
		public InvalidArrayDimensionException(string cName, string pName, int actualDimension, int expectedDimension, System.Exception inner) : base(m_cMessage, cName, pName, inner)
		{
			m_actualDimension = actualDimension;
			m_expectedDimension = expectedDimension;
		}
		
		protected InvalidArrayDimensionException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base (info, context)
		{
			m_actualDimension = info.GetInt32("ActualDimension");
			m_expectedDimension = info.GetInt32("ExpectedDimension");
		}

		public int ActualDimension
		{ 
			get	{ return m_actualDimension; }
		}

		public int ExpectedDimension
		{ 
			get	{ return m_expectedDimension; }
		}

		public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			base.GetObjectData (info, context);

			info.AddValue("ActualDimension", m_actualDimension);
			info.AddValue("ExpectedDimension", m_expectedDimension);
		}


		public override string Message
		{
			get
			{
				string ad = String.Format("Actual Dimension: {0}", m_actualDimension);
				string ed = String.Format("Expected Dimension: {0}", m_expectedDimension);

				// Example: actualDimension 1 and expectedDimension 2 give "Invalid array dimension",
				// then "Actual Dimension: 1" and "Expected Dimension: 2" on separate lines, after any
				// property-name line the base Message has already added.
				return base.Message + Environment.NewLine + ad + Environment.NewLine + ed;
			}
		}

	}

	/// <summary>
	/// Exception Class for dealing with a minimum length for an array
	/// </summary>
	[Serializable()]
	public class MinimumArrayLengthException : TalroRixException
	{
		private const string	m_cMessage = "Invalid array length";
		private int				m_actualLength;
		private int				m_minimumLength;

		/// <summary>
		/// The class only records actualLength and minimumLength and never compares them itself.
		/// </summary>
		public MinimumArrayLengthException(string cName, string pName, int actualLength, int minimumLength) : base(m_cMessage, cName, pName)
		{
			m_actualLength = actualLength;
			m_minimumLength = minimumLength;
		}
		
		public MinimumArrayLengthException(string cName, string pName, int actualLength, int minimumLength, System.Exception inner) : base(m_cMessage, cName, pName, inner)
		{
			m_actualLength = actualLength;
			m_minimumLength = minimumLength;
		}
		
		public MinimumArrayLengthException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base (info, context)
		{
			m_actualLength = info.GetInt32("ActualLength");
			m_minimumLength = info.GetInt32("MinimumLength");
		}

		public int ActualLength
		{ 
			get	{ return m_actualLength; }
		}

		public int MinimumLength
		{ 
			get	{ return m_minimumLength; }
		}

		public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			base.GetObjectData (info, context);

			info.AddValue("ActualLength", m_actualLength);
			info.AddValue("MinimumLength", m_minimumLength);
		}

		public override string Message
		{
			get
			{
				string ad = String.Format("Actual Length: {0}", m_actualLength);
				string ed = String.Format("Minimum Length: {0}", m_minimumLength);

				// Example: actualLength 0 and minimumLength 3 append "Actual Length: 0" and
				// "Minimum Length: 3", each on its own line after the base text.
				return base.Message + Environment.NewLine + ad + Environment.NewLine + ed;
			}
		}

	}

	/// <summary>
	/// Simple Class for handling Exceptions Preventing Deployment 
	/// to a remote machine
	/// </summary>

	public class ExceptionNotification
	{
		/// <summary>
		/// Always mirrors whether m_exception is non-null; only Clear and the Exception setter
		/// change it.
		/// </summary>
		private bool				m_flag;
		private System.Exception	m_exception;
		
		public ExceptionNotification()
		{
			Clear();
		}

		public void Clear()
		{
			m_exception = null;
			m_flag = false;
		}

		public bool	Flag
		{
			get { return m_flag; }
		}

		public System.Exception Exception
		{
			get { return m_exception; }
			// Assigning null clears the flag and any exception sets it, so assigning null has the
			// same effect as Clear.
			set
			{
				m_exception = value;
				if (m_exception == null)
					m_flag = false;
				else
					m_flag = true;
			}
		}
	}
}
