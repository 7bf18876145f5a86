/*
 * Carries a communication failure to CommExceptionHandler subscribers: the exception goes in
 * Reason and, in Origin, whatever object the raiser names as its source.
 */
namespace de.torrenix.communication.protocol
{
	public delegate void CommExceptionHandler(object sender, SWCommExceptionEventArgs e);

	/// <summary>
	/// Eventargument fuer einen Fehler beim Kommunizieren
	/// </summary>
	public class SWCommExceptionEventArgs : System.EventArgs
	{
		public System.Exception Reason;
		public object Origin;

		public SWCommExceptionEventArgs(System.Exception theReason, object theOrigin)
		{
			Reason = theReason;
			Origin = theOrigin;
		}
	}
}
