/*
 * Wraps the finished SWCommand passed to SendCompleteHandler subscribers; Command refers to the
 * same object the raiser handed in.
 */
namespace de.torrenix.communication.protocol
{
	public delegate void SendCompleteHandler(object sender, SWSendCompleteEventArgs e);

	/// <summary>
	/// Eventargument fuer ein beendetes Kommando
	/// </summary>
	public class SWSendCompleteEventArgs : System.EventArgs
	{
		public SWCommand Command;

		public SWSendCompleteEventArgs(SWCommand theCommand)
		{
			Command = theCommand;
		}
	}
}
