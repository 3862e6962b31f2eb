using RALRARIX.DotNet2Esri.Interfaces;
using ESRI.ArcGIS.Geodatabase;

namespace RALRARIX.DotNet2Esri.EsriGdbWorkers
{
    /// <summary>
    /// Trida zajistujici update prvku v Esri gdb. Update se provadi jako delete a insert (EsriGdbDeleter, EsriGdbInserter).
    /// </summary>
    class EsriGdbUpdater : IEsriGdbUpdater
    {
        public EsriGdbUpdater(IWorkspace workspace, IGeometryConverter geometryConverter)
        {
        }
    }
}
