/*
 * Deserializes a BonitovanyDil element from the CommonTypy namespace into a record tagged as a
 * related feature, with Vymera, BonitovanaJednotkaKod and the identifier fields read from child
 * elements. ParcelaId does not come from the XML, so the record is tied to a ParcelaFeature only
 * after that property is assigned.
 */
using System;
using RALRARIX.GdbFeature.Attributes;
using System.Xml.Serialization;

namespace RALRARIX.Xml2DotNet.VfrFeatures.VfrRelatedFeatures
{
    [OutDataset("BonitovaneDily", null, DatasetAliasName ="Bonitované díly")]
    [FeatureName("BonitovanyDil","BPA")]
    [RelatedFeature]
    [XmlRoot(ElementName = "BonitovanyDil", Namespace = "urn:cz:isvs:ruian:schemas:CommonTypy:v1")]
    public class BonitovanyDilRelFeature : GdbFeature.BaseFeature
    {
        /// <summary>
        /// ParcelaId is both part of the primary key and a foreign key to ParcelaFeature. Because
        /// it is non-nullable and XmlIgnore, it reads as 0 right after deserialization until its
        /// setter is called.
        /// </summary>
        [FieldInfo(new[] { "BonitovaneDily" }, FieldTypes.Double, "ParcelaId", Alias = "Nadřazená parcela"), PrimaryKey, ForeignKey(typeof(ParcelaFeature))]
        [XmlIgnore]
        public long ParcelaId { get; set; }

        [FieldInfo(new[] { "BonitovaneDily" }, FieldTypes.LongInt, "Vymera", Alias = "Výměra bonitované jednotky v m2")]
        [XmlElement(ElementName = "Vymera", Namespace = "urn:cz:isvs:ruian:schemas:CommonTypy:v1")]
        public long? Vymera
        { get; set; }
        [FieldInfo(new[] { "BonitovaneDily" }, FieldTypes.LongInt, "BonitovanaJednotkaKod", Alias = "Kód bonitované jednotky")]
        [XmlElement(ElementName = "BonitovanaJednotkaKod", Namespace = "urn:cz:isvs:ruian:schemas:CommonTypy:v1")]
        public int? BonitovanaJednotkaKod
        { get; set; }
        [FieldInfo(new[] { "BonitovaneDily" }, FieldTypes.Double, "IdTransakce", Alias = "ID transakce v RÚIAN")]
        [XmlElement(ElementName = "IdTranskace", Namespace = "urn:cz:isvs:ruian:schemas:CommonTypy:v1")]
        public long? IdTransakce { get; set; }
        [FieldInfo(new[] { "BonitovaneDily" }, FieldTypes.Double, "RizeniId", Alias = "ID řízení v ISKN")]
        [XmlElement(ElementName = "RizeniId", Namespace = "urn:cz:isvs:ruian:schemas:CommonTypy:v1")]
        public long? RizeniId { get; set; }

    }
}
