/*
 * Result kinds with numeric codes that do not run in order; some values are written out and others
 * count on from the previous member.
 */
namespace de.torrenix.ntmonitor
{
public enum HR_RESULT_TYPE
    {
     STATUS_DATA = 1,
     /// <summary>
     /// Implicitly 2, one above STATUS_DATA.
     /// </summary>
     ONLINE_VALUES,
     ONLINE_VALUES_SUM = 102,
     DAY_VALUES = 3,
     MONTH_VALUES,
     MONTH_SUM = 104,
     MINS_VALUES = 5,
     INVERTER_DATE_TIME,
     SER_NR = 8,
     FW_PROT_VER = 9,
     INVERTER_PARAMETER_OFFSET = 0x74,
     INVERTER_PARAMETER_GRADIENT = 0x75,
     DISPLAY_LANG = 17,
     UNKNOWN = 99
    }
}
