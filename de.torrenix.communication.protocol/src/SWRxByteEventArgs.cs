namespace de.torrenix.communication.protocol
{
	/// <summary>
	/// Eventargument fuer ein empfangenes Byte
	/// </summary>
	public class SWRxByteEventArgs : System.EventArgs
	{
		public byte Value;

		public SWRxByteEventArgs(byte theValue)
		{
			Value = theValue;
		}
	}
}
