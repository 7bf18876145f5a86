/*
 * Exception type built on ApplicationException, passing a message and, optionally, the causing
 * exception to the base constructor.
 */
using System;

namespace de.torrenix.communication.protocol
{
	/// <summary>
	/// Eigene Fehlerklasse 
	/// </summary>
	public class SWCommException: ApplicationException
	{
		public SWCommException(string Message) : base(Message)
		{
		}

		public SWCommException(string Message, Exception e) : base(Message, e)
		{
		}
	}
}
