/*
 * Wraps the SWCommand passed to ReplyHandler subscribers, so a handler reads the command and its
 * reply straight from that object.
 */
using de.torrenix.communication.protocol;


namespace de.torrenix.communication.protocol
{
	public delegate void ReplyHandler(object sender, SWReplyEventArgs e);

	/// <summary>
	/// Eventargument fuer eine vollstaendige Antwort
	/// </summary>
	public class SWReplyEventArgs : System.EventArgs
	{
		public SWCommand Command;

		public SWReplyEventArgs(SWCommand theCommand)
		{
			Command = theCommand;
		}
	}
}
