// Stand-in for ArcObjects (ESRI.ArcGIS.Geoprocessing, GP functions, their factory and function names).
// A function name opens to its function through the factory it came from.
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Geodatabase;

namespace ESRI.ArcGIS.Geoprocessing
{
    public interface IGPFunction
    {
        string Name { get; }
        string DisplayName { get; }
        IArray ParameterInfo { get; }
        IGPMessages Validate(IArray paramvalues, bool updateValues, IGPEnvironmentManager envMgr);
        void Execute(IArray paramvalues, ITrackCancel trackCancel, IGPEnvironmentManager envMgr, IGPMessages gpMessages);
        IName FullName { get; }
        object GetRenderer(IGPParameter pParam);
        int HelpContext { get; }
        string HelpFile { get; }
        bool IsLicensed();
        string MetadataFile { get; }
        UID DialogCLSID { get; }
    }

    public interface IGPFunction2 : IGPFunction
    {
        void UpdateParameters(IArray paramvalues, IGPEnvironmentManager pEnvMgr);
        void UpdateMessages(IArray paramvalues, IGPEnvironmentManager pEnvMgr, IGPMessages Messages);
    }

    public interface IGPFunctionFactory
    {
        string Name { get; }
        string Alias { get; }
        UID CLSID { get; }
        IGPFunction GetFunction(string Name);
        IGPName GetFunctionName(string Name);
        IEnumGPName GetFunctionNames();
        IEnumGPEnvironment GetFunctionEnvironments();
    }

    public interface IGPFunctionName
    {
        esriProductCode MinimumProduct { set; }
    }

    public class GPFunctionNameClass : IGPFunctionName, IGPName, IName
    {
        public esriProductCode MinimumProduct { get; set; }
        public string Category { get; set; }
        public IGPFunctionFactory Factory { get; set; }
        public string Name { get; set; }
        public string DisplayName { get; set; }
        public string Description { get; set; }

        public object Open()
        {
            return Factory.GetFunction(Name);
        }
    }

    public class EnumGPNameClass : ArrayClass, IEnumGPName
    {
        private int _next;

        public IGPName Next()
        {
            return _next < Count ? (IGPName)get_Element(_next++) : null;
        }

        public void Reset()
        {
            _next = 0;
        }
    }
}
