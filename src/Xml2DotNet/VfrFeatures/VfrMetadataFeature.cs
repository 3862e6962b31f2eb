/*
 * Binds the Hlavicka header element, which has no namespace, to a feature whose VerzeVFR and
 * TypSouboru come from XML child elements, and passes null to OutDataset where the geometry
 * feature classes pass a GML type. Datum is XmlIgnore and non-nullable, so it holds
 * DateTime.MinValue until its setter is called.
 */
using System;
using RALRARIX.GdbFeature.Attributes;
using System.Xml.Serialization;

namespace RALRARIX.Xml2DotNet.VfrFeatures
{
    [OutDataset("VFRMetadata", null, DatasetAliasName = "VFRMetadata")]
    [XmlRoot(ElementName = "Hlavicka")]
    public class VfrMetadataFeature : GdbFeature.BaseFeature
    {
        [FieldInfo(new[] { "VFRMetadata" }, FieldTypes.Date, "Datum", Alias ="Datum")]
        [XmlIgnore]
        public DateTime Datum
        { get; set; }
        [FieldInfo(new[] { "VFRMetadata" }, FieldTypes.String, "VerzeVFR",  Length = 5, Alias = "Verze Vfr")]
        [XmlElement(ElementName = "VerzeVFR")]
        public string VerzeVFR
        { get; set; }
        [FieldInfo(new[] { "VFRMetadata" }, FieldTypes.String, "TypSouboru", Length = 10, Alias = "Typ souboru")]
        [XmlElement(ElementName = "TypSouboru")]
        public string TypSouboru
        { get; set; }

    }
}
