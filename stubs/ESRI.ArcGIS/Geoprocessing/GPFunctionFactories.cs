// Stand-in for ArcObjects (ESRI.ArcGIS.ADF.CATIDs): component category "GP Function Factories".
// Registration is a COM registry matter done by regasm/ESRIRegAsm on Windows; here there is no COM registry,
// so registering and unregistering have nothing to write.
namespace ESRI.ArcGIS.ADF.CATIDs
{
    public static class GPFunctionFactories
    {
        public static void Register(string regKey)
        {
        }

        public static void Unregister(string regKey)
        {
        }
    }
}
