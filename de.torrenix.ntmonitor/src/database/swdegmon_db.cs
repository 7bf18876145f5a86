/*
 * Both enums start at 1, so their zero default matches no member.
 */
namespace de.torrenix.ntmonitor.database
{
    public enum MODEM_CATEGORY { CLIENT=1, SERVER };
    public enum CONNECTION_TYPE { DIRECT=1, MODEM};
}
