/*
 * Immutable event data wrapping one exception, together with the handler delegate used for
 * error-notification events.
 */
using System;

namespace TalroRix
{
	/// <summary>
	/// Summary description for ErrorOccurredEventArgs.
	/// </summary>
	public class ErrorOccurredEventArgs: EventArgs
	{
		private Exception m_exception;
		public ErrorOccurredEventArgs(Exception e)
		{
			m_exception = e;
		}
        public Exception Exception {get{return m_exception;}}
	}
}
