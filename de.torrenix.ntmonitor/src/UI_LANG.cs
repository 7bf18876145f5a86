/*
 * Language codes; ENGLISH is implicitly 2, and no member is zero.
 */
namespace de.torrenix.ntmonitor
{
    public enum UI_LANG
    {
        GERMAN = 1,
        ENGLISH,
        SPANISH=3,
        ITALIAN=5
    }
}
