// Stand-in for ArcObjects (ESRI.ArcGIS.DataSourcesFile, file data element as a GP value): a file path.
using ESRI.ArcGIS.Geodatabase;

namespace ESRI.ArcGIS.DataSourcesFile
{
    public class DEFileClass : IGPValue, IDataElement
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

    public class DEFileTypeClass : IGPDataType
    {
        public IGPValue CreateValue(string text)
        {
            return new DEFileClass { CatalogPath = text };
        }
    }
}
