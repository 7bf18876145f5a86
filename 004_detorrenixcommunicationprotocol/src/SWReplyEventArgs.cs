using de.torrenix.communication.protocol;


namespace de.torrenix.communication.protocol
{
	/// <summary>
	/// Handler type for events that deliver a reply.
	/// </summary>
	public delegate void ReplyHandler(object sender, SWReplyEventArgs e);
}
