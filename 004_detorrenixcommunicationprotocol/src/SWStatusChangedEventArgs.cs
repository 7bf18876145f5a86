namespace de.torrenix.communication.protocol
{
	/// <summary>
	/// Handler type for status-change events.
	/// </summary>
	public delegate void StatusChangedHandler(object sender, SWStatusChangeEventArgs e);
}
