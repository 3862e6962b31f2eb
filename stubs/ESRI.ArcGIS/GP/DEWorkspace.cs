// Stand-in for ArcObjects (ESRI.ArcGIS.Geodatabase, workspace data element as a GP value): a workspace path.
namespace ESRI.ArcGIS.Geodatabase
{
    /// <summary>A data element given by its path (workspace, file, folder).</summary>
    public abstract class DataElementValue : IGPValue, IDataElement
    {
        public string CatalogPath { get; set; }

        public bool IsEmpty()
        {
            return string.IsNullOrEmpty(CatalogPath);
        }

        public string GetAsText()
        {
            return CatalogPath ?? "";
        }

        public void SetAsText(string text)
        {
            CatalogPath = text;
        }
    }

    public class DEWorkspaceClass : DataElementValue
    {
    }

    public class DEWorkspaceTypeClass : IGPDataType
    {
        public IGPValue CreateValue(string text)
        {
            return new DEWorkspaceClass { CatalogPath = text };
        }
    }

    public class DEWorkspaceType : DEWorkspaceTypeClass
    {
    }
}
