/*
 * Holds a static license level, read through CurrentLicense by the tool factory and the import
 * tool to limit the tools and options offered.
 */
namespace RALRARIX.VfrGpTools.Tools
{
    public static class VfrImportToolLicense
    {
        public enum LicenseLevel
        {
            Basic = 0,
            Standard = 1,
            Advanced = 2
        }

        private static LicenseLevel _currentLicense;
        public static LicenseLevel CurrentLicense { get { return _currentLicense; } }

        static VfrImportToolLicense()
        {
        }
    }
}
