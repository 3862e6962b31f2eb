// Stand-in for ArcObjects (ESRI.ArcGIS.Geodatabase, GP function names and their enumeration).
using ESRI.ArcGIS.Geoprocessing;

namespace ESRI.ArcGIS.Geodatabase
{
    public interface IGPName
    {
        string Category { get; set; }
        IGPFunctionFactory Factory { get; set; }
        string Name { get; set; }
        string DisplayName { get; set; }
        string Description { get; set; }
    }

    public interface IEnumGPName
    {
        IGPName Next();
        void Reset();
    }
}
