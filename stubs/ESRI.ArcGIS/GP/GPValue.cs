// Stand-in for ArcObjects (ESRI.ArcGIS.Geodatabase, GP values, data types and data elements).
// SetAsText / CreateValue are how a host (and the parameters themselves) fill values.
namespace ESRI.ArcGIS.Geodatabase
{
    public interface IGPValue
    {
        bool IsEmpty();
        string GetAsText();
        void SetAsText(string text);
    }

    public interface IGPDataType
    {
        IGPValue CreateValue(string text);
    }

    public interface IGPDomain
    {
    }

    public interface IDataElement
    {
        string CatalogPath { get; set; }
    }
}
