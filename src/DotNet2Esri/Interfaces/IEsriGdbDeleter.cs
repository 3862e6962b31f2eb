/*
 * Declares one delete call driven by a map of string keys to lists of long values, given backup
 * and archive workspaces and a relationship-class flag.
 */
using RALRARIX.DotNet2Esri.Workspace;
using System.Collections.Generic;

namespace RALRARIX.DotNet2Esri.Interfaces
{
    /// <summary>
    /// Delete prvku z Esri gdb
    /// </summary>
    public interface IEsriGdbDeleter
    {
        void DeleteGdbFeatures(Dictionary<string, List<long>> deleteMetadata, EsriWorkspace backupWorkspace, EsriWorkspace archiveWorkspace, bool disableRelClasses);
    }
}
