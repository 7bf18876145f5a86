/*
 * Byte-sized display language codes, German 1 through Italian 5.
 */
namespace de.torrenix.communication.protocol.nt
{
	public enum DISPLAY_LANG : byte
	{
		GERMAN = 1,
		ENGLISH = 2,
		SPANISH = 3,
		FRENCH = 4,
		ITALIAN = 5,
	}
}
