namespace de.torrenix.communication.protocol.nt
{
    /// <summary>
    /// welche Serie ist angeschlossen
    /// </summary>
    public enum SERIES
    {
        NT10K = 2,
        NT1800 = 10,
        NT850V = 26,
        NT750V = 50,
        /// <summary>
        /// Negative so it can never collide with a real series number, all of which are positive.
        /// </summary>
        UNKNOWN = -1,
    }
}
