// Stand-in for ArcObjects (ESRI.ArcGIS.ADF.Connection.Local): the code imports this namespace but uses none of its types,
// so it holds only this empty class.
namespace ESRI.ArcGIS.ADF.Connection.Local
{
    public class AGSServerConnection
    {
    }
}
