/*
 * Passes a CommBase ModemStatus value to StatusChangedHandler subscribers through the
 * SWStatusChangeEventArgs class, stored in the public Status field when raised.
 */
namespace de.torrenix.communication.protocol
{
	public delegate void StatusChangedHandler(object sender, SWStatusChangeEventArgs e);

	/// <summary>
	/// Eventargument fuer die Aenderung der Modemleitungen
	/// </summary>
	public class SWStatusChangeEventArgs : System.EventArgs
	{
		public JH.CommBase.CommBase.ModemStatus Status;

		public SWStatusChangeEventArgs(JH.CommBase.CommBase.ModemStatus theStatus)
		{
			Status = theStatus;
		}
	}
}
