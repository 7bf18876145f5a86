using de.torrenix.communication.protocol;


namespace de.torrenix.communication.protocol
{
	/// <summary>
	/// Handler type for receive-timeout events.
	/// </summary>
	public delegate void RxTimeoutHandler(object sender, SWRxTimeoutEventArgs e);

	/// <summary>
	/// Eventargument fuer den Empfangs-Timeout. Cancel = true: kein Fehler setzen, das Kommando wird wiederholt
	/// </summary>
	public class SWRxTimeoutEventArgs : System.EventArgs
	{
		public SWCommand Command;
		public bool Cancel = false;

		public SWRxTimeoutEventArgs(SWCommand theCommand)
		{
			Command = theCommand;
		}
	}
}
