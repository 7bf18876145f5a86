using de.torrenix.communication.protocol;


namespace de.torrenix.communication.protocol
{
	/// <summary>
	/// Handler type for receive-timeout events.
	/// </summary>
	public delegate void RxTimeoutHandler(object sender, SWRxTimeoutEventArgs e);
}
