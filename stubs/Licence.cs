// Stand-in for the licence library (QLicenseManager). It can't be had here, so it always refuses:
// no key, setting, date or flag makes IsLicenseActivated answer true.
namespace CylaRa.ZENVEVIO.Lic
{
    public class QLicenseManager
    {
        private static readonly QLicenseManager instance = new QLicenseManager();

        public static object GetInstance
        {
            get { return instance; }
        }

        public void Initialize()
        {
        }

        public bool IsLicenseActivated()
        {
            return false;
        }
    }
}
