// Stand-in for ArcObjects (ESRI.ArcGIS.DataSourcesFile, folder data element as a GP value): a folder path.
using ESRI.ArcGIS.Geodatabase;

namespace ESRI.ArcGIS.DataSourcesFile
{
    public class DEFolderClass : DataElementValue
    {
    }

    public class DEFolderTypeClass : IGPDataType
    {
        public IGPValue CreateValue(string text)
        {
            return new DEFolderClass { CatalogPath = text };
        }
    }

    public class DEFolderType : DEFolderTypeClass
    {
    }
}
