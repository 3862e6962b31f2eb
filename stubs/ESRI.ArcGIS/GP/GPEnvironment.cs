// Stand-in for ArcObjects (ESRI.ArcGIS.Geodatabase, GP environments).
namespace ESRI.ArcGIS.Geodatabase
{
    public interface IGPEnvironment
    {
        IGPValue Value { get; }
    }

    public interface IGPEnvironmentManager
    {
        IGPEnvironment FindEnvironment(string name);
    }

    /// <summary>
    /// ArcObjects' version has Next and Reset; this one declares no members.
    /// </summary>
    public interface IEnumGPEnvironment
    {
    }
}
