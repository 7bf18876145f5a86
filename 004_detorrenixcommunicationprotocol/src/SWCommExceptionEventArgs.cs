namespace de.torrenix.communication.protocol
{
	/// <summary>
	/// Handler type for exceptions raised while communicating.
	/// </summary>
	public delegate void CommExceptionHandler(object sender, SWCommExceptionEventArgs e);
}
