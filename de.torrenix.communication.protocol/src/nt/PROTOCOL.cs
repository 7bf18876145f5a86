/*
 * Names protocol versions by values equal to their number, with 0 for unknown.
 */
namespace de.torrenix.communication.protocol.nt
{
    public enum PROTOCOL {
        V10 = 10,
        V11 = 11,
        V12 = 12,
        UNKNOWN = 0,
    }
}
