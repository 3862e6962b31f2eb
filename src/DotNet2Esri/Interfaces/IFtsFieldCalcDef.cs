using RALRARIX.DotNet2Esri.FtsFields;
using System;
using System.Collections.Generic;

namespace RALRARIX.DotNet2Esri.Interfaces
{
    /// <summary>
    /// Definice vypoctu fulltextoveho (FTS) pole
    /// </summary>
    public interface IFtsFieldCalcDef
    {
        Type FtsFeatureType { get; }
        string FtsFieldName { get; }
        /// <summary>
        /// EsriWorkspace.GetFtsFieldDefsToCalc looks this dataset up and tests FtsFieldName there
        /// for non-null values.
        /// </summary>
        string FtsDatasetName { get; }
        List<List<FtsTablesJoinDef>> JoinGroups { get; }

        /// <summary>
        /// Vypocita hodnotu FTS pole, klice jsou ve tvaru "Dataset.Pole".
        /// </summary>
        string CalcFieldValue(Dictionary<string, string> fieldValues);
    }
}
