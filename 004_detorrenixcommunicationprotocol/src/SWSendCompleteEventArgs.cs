namespace de.torrenix.communication.protocol
{
	/// <summary>
	/// Handler type for events fired when sending is complete.
	/// </summary>
	public delegate void SendCompleteHandler(object sender, SWSendCompleteEventArgs e);
}
