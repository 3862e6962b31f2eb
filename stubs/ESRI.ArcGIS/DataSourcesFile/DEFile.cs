// Stand-in for ArcObjects (ESRI.ArcGIS.DataSourcesFile, file data element as a GP value): a file path.
using ESRI.ArcGIS.Geodatabase;

namespace ESRI.ArcGIS.DataSourcesFile
{
    public class DEFileClass : DataElementValue
    {
    }

    public class DEFileTypeClass : IGPDataType
    {
        public IGPValue CreateValue(string text)
        {
            return new DEFileClass { CatalogPath = text };
        }
    }
}
