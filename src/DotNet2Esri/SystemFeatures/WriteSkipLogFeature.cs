/*
 * Defines the record type written to the WriteSkipLog dataset: OutDataset names the dataset and
 * its alias, and each property's FieldInfo gives the dataset it belongs to, the field type as a
 * string, the field name, an alias and, for text, a length.
 */
using RALRARIX.VFR.GdbFeature;
using RALRARIX.VFR.GdbFeature.Attributes;
using System;

namespace RALRARIX.DotNet2Esri.SystemFeatures
{
    /// <summary>
    /// Systemovy prvek: zaznam o prvku, ktery se nepodarilo zapsat do cilove geodatabaze a byl preskocen.
    /// </summary>
    [OutDataset("WriteSkipLog", null, DatasetAliasName = "Přeskočené prvky")]
    public class WriteSkipLogFeature : BaseFeature
    {
        [FieldInfo(new[] { "WriteSkipLog" }, "String", "VfrFileName", Alias = "VFR soubor", Length = 100)]
        public string VfrFileName { get; set; }

        [FieldInfo(new[] { "WriteSkipLog" }, "String", "DatasetName", Alias = "Dataset", Length = 100)]
        public string DatasetName { get; set; }

        [FieldInfo(new[] { "WriteSkipLog" }, "String", "FeatureName", Alias = "Typ prvku", Length = 100)]
        public string FeatureName { get; set; }

        /// <summary>
        /// The long id goes into a Double field, and a double holds whole numbers exactly only up
        /// to 2^53.
        /// </summary>
        [FieldInfo(new[] { "WriteSkipLog" }, "Double", "FeatureId", Alias = "Id prvku")]
        public long FeatureId { get; set; }

        [FieldInfo(new[] { "WriteSkipLog" }, "String", "Reason", Alias = "Důvod", Length = 255)]
        public string Reason { get; set; }

        [FieldInfo(new[] { "WriteSkipLog" }, "Date", "Datum", Alias = "Datum")]
        public DateTime Datum { get; set; }
    }
}
