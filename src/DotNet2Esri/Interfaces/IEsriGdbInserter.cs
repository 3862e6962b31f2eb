/*
 * Declares one insert call whose flags select backup mode and main or related features; skipped
 * features come back through a ref list.
 */
using RALRARIX.VFR.GdbFeature;
using System.Collections.Generic;

namespace RALRARIX.DotNet2Esri.Interfaces
{
    /// <summary>
    /// Insert prvku do Esri gdb
    /// </summary>
    public interface IEsriGdbInserter
    {
        void InsertGdbFeatures(List<IGdbFeature> features, Dictionary<string, List<long>> metadata, bool isBackup, bool insertMainFeatures, bool insertRelatedFeatures, bool skipInvalidFeatures, string backupPostfix, ref List<IGdbFeature> skippedFeatures);
    }
}
