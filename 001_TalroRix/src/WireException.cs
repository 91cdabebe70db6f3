/*
 * Exception that Wire reports when reading a source property or writing a sink fails. It carries
 * either just a message and inner error, or also the control and property names. It also has the
 * constructor needed for serialization.
 */
using System;
using System.Runtime.Serialization;

namespace TalroRix
{
	/// <summary>
	/// Summary description for WireException.
	/// </summary>
	[Serializable]
	public class WireException : TalroRixException
	{

		public WireException(string cMessage, Exception inner) : base(cMessage, inner) {}
		public WireException(string cMessage, string cName, string pName, Exception inner) : base(cMessage, cName, pName, inner) {}	

		protected WireException( 
			SerializationInfo info,
			StreamingContext context) 
			: base(info, context) {}
	}
}
