/*
 * Declares the work of carrying IGdbFeature lists into an Esri geodatabase: Import, Update, Delete
 * and InsertDirectly, with Update and Delete also taking backupFgdbPath, plus FTS field
 * calculation, WriteFeatureSkipLog per VFR file name and CleanupBackupFgdb.
 */
using RALRARIX.DotNet2Esri.Workspace;
using RALRARIX.VFR.GdbFeature;
using System.Collections.Generic;

namespace RALRARIX.DotNet2Esri.Interfaces
{
    /// <summary>
    /// Spravce zapisu .NET prvku do Esri geodatabaze
    /// </summary>
    public interface IDotNet2EsriManager
    {
        EsriWorkspace EsriWorkspace { get; }

        void Import(List<IGdbFeature> deserializedVfrFeatures, bool skipInvalidFeatures);

        void Update(List<IGdbFeature> deserializedVfrFeatures, bool skipInvalidFeatures, string backupFgdbPath);

        void Delete(Dictionary<string, List<long>> metadataDelete, string backupFgdbPath);

        void InsertDirectly(List<IGdbFeature> deserializedVfrFeatures);

        void CalculateFtsFields(List<IFtsFieldCalcDef> ftsFieldDefs, bool isUpdate);

        void WriteFeatureSkipLog(string vfrFileName);

        void CleanupBackupFgdb();
    }
}
