/*
 * Exception type that carries an SWNT_ERROR code together with a message or an inner exception.
 */
using System;

namespace de.torrenix.ntmonitor
{
	public class SWNTException : Exception
	{
		public  SWNT_ERROR Error = SWNT_ERROR.ERROR_INTERNAL;
		
		public SWNTException( SWNT_ERROR error, string Message) : base(Message)
		{
			Error = error;
		}
		
		public SWNTException( SWNT_ERROR error, Exception e) : base("", e)
		{
			Error = error;
		}
	}
}
