// Stand-in for ArcObjects (ESRI.ArcGIS.Version): the ArcGIS runtime this stand-in plays.
namespace ESRI.ArcGIS
{
    public static class RuntimeManager
    {
        public static RuntimeInfo ActiveRuntime { get; } = new RuntimeInfo();
    }

    public class RuntimeInfo
    {
        internal RuntimeInfo()
        {
        }

        public string Version
        {
            get { return "10.8"; }
        }
    }
}
