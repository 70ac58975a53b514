/*
 * Holds one process-wide ResourceManager through a lazily created singleton and picks its resource
 * set from SettingData.Instance.Language. resMgr stays null until setResourceManager runs, so that
 * call must come after settings are loaded and before any GetString.
 */
using System.Resources;
using System.Reflection;

namespace LCRLinkSoft
{
    class ResourceMng
    {
        private static ResourceMng _instance;

        public ResourceManager resMgr;

        public static ResourceMng Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new ResourceMng();
                }
                return _instance;
            }
            set
            {
                _instance = value;
            }
        }

        public void setResourceManager()
        {
            // JAPANESE loads the ".Resource.jp" set. ENGLISH, DEFAULT (0) and any other value load
            // ".Resource.us".
            switch (SettingData.Instance.Language)
            {
                case LANGUAGE.JAPANESE:
                    Assembly assem = Assembly.GetExecutingAssembly();
                    this.resMgr = new ResourceManager(assem.GetName().Name + ".Resource.jp", assem);
                    break;
                case LANGUAGE.ENGLISH:
                    Assembly assem1 = Assembly.GetExecutingAssembly();
                    this.resMgr = new ResourceManager(assem1.GetName().Name + ".Resource.us", assem1);
                    break;
                default:
                    Assembly assem2 = Assembly.GetExecutingAssembly();
                    this.resMgr = new ResourceManager(assem2.GetName().Name + ".Resource.us", assem2);
                    break;
            }
        }
    }
}
