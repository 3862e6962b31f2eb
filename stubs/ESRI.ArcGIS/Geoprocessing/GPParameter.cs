// Stand-in for ArcObjects (ESRI.ArcGIS.Geoprocessing, GP parameters).
// A parameter without a value gets an empty one of its data type on first read, so the value unpacked
// from it is the one that stays in the parameter (a host fills it with SetAsText).
using System.Collections.Generic;
using ESRI.ArcGIS.Geodatabase;

namespace ESRI.ArcGIS.Geoprocessing
{
    public enum esriGPParameterDirection
    {
        esriGPParameterDirectionInput,
        esriGPParameterDirectionOutput
    }

    public enum esriGPParameterType
    {
        esriGPParameterTypeRequired,
        esriGPParameterTypeOptional,
        esriGPParameterTypeDerived
    }

    public interface IGPParameter
    {
    }

    public interface IGPParameter3 : IGPParameter
    {
        bool Enabled { get; }
    }

    public interface IGPParameterEdit3
    {
        IGPDataType DataType { set; }
        IGPValue Value { set; }
        esriGPParameterDirection Direction { set; }
        string DisplayName { set; }
        string Name { set; }
        esriGPParameterType ParameterType { set; }
        IGPDomain Domain { set; }
        bool Enabled { set; }
        string Category { set; }
        void AddDependency(string name);
    }

    public class GPParameterClass : IGPParameter3, IGPParameterEdit3
    {
        private IGPValue _value;

        public IGPDataType DataType { get; set; }

        public IGPValue Value
        {
            get { return _value ?? (_value = DataType?.CreateValue("")); }
            set { _value = value; }
        }

        public esriGPParameterDirection Direction { get; set; }
        public string DisplayName { get; set; }
        public string Name { get; set; }
        public esriGPParameterType ParameterType { get; set; }
        public IGPDomain Domain { get; set; }
        public bool Enabled { get; set; } = true;
        public string Category { get; set; }
        public List<string> Dependencies { get; } = new List<string>();

        public void AddDependency(string name)
        {
            Dependencies.Add(name);
        }
    }
}
