/*
 * Time spans a selection can cover, numbered in order from zero.
 */
namespace de.torrenix.ntmonitor
{
    public enum SWNTEPOCH
    {
        /// <summary>
        /// Zero, so this is the enum's default value.
        /// </summary>
        CUSTOM = 0,
        TODAY,
        YESTERDAY,
        YESTERYESTERDAY,
        THIS_WEEK,
        LAST_WEEK,
        LAST_7_DAYS,
        THIS_MONTH,
        LAST_MONTH,
        THIS_YEAR,
		LAST_YEAR,
		LAST_365_DAYS,
		ALL
    }

}
