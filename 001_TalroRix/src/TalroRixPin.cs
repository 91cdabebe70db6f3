/*
 * Holds one pin's description. Its name, type and group are fixed once it is built, while its
 * validity and pending-action flag stay writable. Whether it is an input or an output comes only
 * from its type.
 */
using System;

namespace TalroRix
{
	public class TalroRixPin
	{
		private string m_name;
		private PinType m_type;
		private bool m_bValid;
		private int m_groupNumber;
		private bool m_bActionPending;
	
		/// <summary>
		/// A default pin has an empty name, type NONE and group 0, so it is invalid and is neither
		/// an input nor an output.
		/// </summary>
		public TalroRixPin()
		{
			m_name = "";
			m_type = PinType.NONE;
			m_bValid = false;
			m_groupNumber = 0;
			m_bActionPending = false;
		}

		public TalroRixPin( string name, PinType type, bool valid, int groupNumber )
		{
			m_name = name;
			m_type = type;
			m_bValid = valid;
			m_groupNumber = groupNumber;
			m_bActionPending = false;
		}

		public string Name
		{
			get { return m_name; }
		}

		public PinType Type
		{
			get { return m_type; }
		}

		public bool Valid
		{
			get { return m_bValid; }
			set { m_bValid = value; }
		}

		public int GroupNumber
		{
			get { return m_groupNumber; }
		}

		public bool ActionPending
		{
			get { return m_bActionPending; }
			set { m_bActionPending = value; }
		}

		[System.Reflection.Obfuscation(Exclude=false)]		
		public bool IsInputPin()
		{
			if ( m_type == PinType.POINT_IN ||
				m_type == PinType.EDGE_IN ||
				m_type == PinType.LEVEL_IN ||
				m_type == PinType.PARAM_IN )
				return true;

			return false;
		}

		[System.Reflection.Obfuscation(Exclude=false)]
		public bool IsOutputPin()
		{
			// Types outside both sets, NONE included, make both checks return false, so
			// IsOutputPin is not simply the opposite of IsInputPin.
			if ( m_type == PinType.POINT_OUT ||
				m_type == PinType.IPARAM_OUT )
				return true;
			
			return false;
		}
	}
}
