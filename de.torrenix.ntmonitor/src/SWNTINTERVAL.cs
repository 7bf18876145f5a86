/*
 * Data granularities; UNKNOWN is zero, the default value.
 */
namespace de.torrenix.ntmonitor
{
    public enum SWNTINTERVAL
    {
        UNKNOWN=0,
        FIFTEEN_MINS=1,
        DAY=2,
        MONTH=3,
        YEAR=4,
        OLV=5,
        STATUS_DATA=6
    }
}
