/*
 * Serves localized strings and icons from one shared resource set in a culture that starts as
 * German and can be changed with SetCulture. GetInstance builds the single object, and its
 * ResourceManager, on first call; each later lookup uses that manager with the current culture.
 */
using System.Text;
using System.Globalization;
using System.Resources;
using System.Drawing;

namespace de.torrenix.ntmonitor
{
    public class SWNTMonitorRessources
    {
        private static SWNTMonitorRessources m_Instance = null;

        private CultureInfo     m_CurrentCulture;
        private ResourceManager m_RM;

        public void SetCulture(string culture)
        {
            // A neutral name is turned into a specific culture, so "de" becomes "de-DE"; later
            // lookups use it at once.
            m_CurrentCulture = CultureInfo.CreateSpecificCulture(culture);
        }

        private SWNTMonitorRessources()
        {
            m_CurrentCulture = new CultureInfo("de-DE");
            m_RM             = null;
            init();
        }

        private void disposeRM()
        {
            if (m_RM != null)
            {
                m_RM.ReleaseAllResources();
            }
            m_RM = null;
        }

        private void init()
        {
            disposeRM();
            m_RM = new ResourceManager(typeof(SWNTMonitorRessources));
        }

        public static SWNTMonitorRessources GetInstance()
        {
            if (m_Instance == null)
            {
                m_Instance = new SWNTMonitorRessources();
            }
            return m_Instance;
        }

        public string this[string Ressource]
        {
            get
            {
                string retVal = m_RM.GetString(Ressource, m_CurrentCulture);
                // A missing key yields an empty string instead of null, so callers can display the
                // result directly.
                if (retVal == null)
                {
                    retVal = "";
                }
                return retVal;
            }
        }

        public Icon GetIcon(string Ressource)
        {
            object obj = m_RM.GetObject(Ressource, m_CurrentCulture);
            return (Icon)obj;
        }
    }
}
