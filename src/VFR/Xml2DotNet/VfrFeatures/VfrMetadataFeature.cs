/*
 * Maps the Hlavicka header element onto a single metadata record with the format version and the
 * file type; Datum is not read from XML, so it stays default(DateTime) until code sets it.
 */
using RALRARIX.VFR.GdbFeature;
using RALRARIX.VFR.GdbFeature.Attributes;
using RALRARIX.VFR.GdbFeature.Consts;
using System;
using System.Xml.Serialization;

namespace RALRARIX.VFR.Xml2DotNet.VfrFeatures
{
    /// <summary>
    /// Passes null where the other features pass a geometry type, and XmlRoot names no namespace,
    /// so Hlavicka and its children are matched in the empty namespace.
    /// </summary>
    [OutDataset(GdbFeatureClassConst.VFRMetadata, null, DatasetAliasName = GdbFeatureClassConst.VFRMetadata)
        , XmlRoot(ElementName = "Hlavicka")]
    public class VfrMetadataFeature : BaseFeature
    {
        [
        XmlIgnore
        , FieldInfo(new[] { GdbFeatureClassConst.VFRMetadata }, GdbFieldType.Date, "Datum", Alias = "Datum")]
        public DateTime Datum { get; set; }

        [FieldInfo(new[] { GdbFeatureClassConst.VFRMetadata }, GdbFieldType.String, "VerzeVFR", Alias = "Verze Vfr", Length = 5)]
        [XmlElement(ElementName = "VerzeVFR")]
        public string VerzeVFR { get; set; }

        [FieldInfo(new[] { GdbFeatureClassConst.VFRMetadata }, GdbFieldType.String, "TypSouboru", Alias = "Typ souboru", Length = 10)]
        [XmlElement(ElementName = "TypSouboru")]
        public string TypSouboru { get; set; }
    }
}
