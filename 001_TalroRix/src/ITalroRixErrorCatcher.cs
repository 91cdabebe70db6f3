/*
 * Contract for objects that receive errors, either as control name, status code and message, or as
 * sender and exception.
 */
using System;

namespace TalroRix
{
	/// <summary>
	/// Summary description for ITalroRixErrorCatcher.
	/// </summary>
	public interface ITalroRixErrorCatcher
	{
		void ProcessErrorCode(string strControl, int nStatusCode, string strMessage);
		void ProcessException(object objSender, Exception exception);
	}
}
