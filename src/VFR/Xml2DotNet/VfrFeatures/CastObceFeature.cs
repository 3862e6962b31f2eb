/*
 * Reads one CastObce element of the exchange XML into a flat record, the same way as the address
 * point. XmlSerializer fills the annotated properties and nested holders. XmlIgnore getters then
 * derive the flag string, the parent Obec code and the definition point from them on every read. A
 * missing element at any level gives null rather than an exception; only Kod, being non-nullable,
 * falls back to 0.
 */
using RALRARIX.VFR.GdbFeature;
using RALRARIX.VFR.GdbFeature.Attributes;
using RALRARIX.VFR.Xml2DotNet.Gml;
using System;
using System.Xml.Serialization;

namespace RALRARIX.VFR.Xml2DotNet.VfrFeatures {

    /// <summary>
    /// Objektová třída CastObce Část obce tvoří zastavěné území ohraničené hranicí, po které stýkají
    /// zastavěná stavební pozemky s nezastavěnými pozemky nebo v níž k takovému stýkání nemůže
    /// docházet. Obec se skládá z jedné nebo několika částí obce. Část obce může vzniknout jen na
    /// zastavěném území nebo v zastavitelné ploše.
    /// </summary>
    [FeatureName("CastObce", "CO")]
    [OutDataset("CastObce", typeof(PointType), DatasetAliasName = "Část obce")]
    [XmlRoot(ElementName = "CastObce", Namespace = "urn:cz:isvs:ruian:schemas:VymennyFormatTypy:v1")]
    public class CastObceFeature : BaseFeature {
        /// <summary>
        /// Primary key of the record. This Kod element must be in CastObceIntTypy, while the
        /// parent's Kod read through CoiObec uses ObecIntTypy.
        /// </summary>
        [PrimaryKey]
        [FieldInfo(new string[] { "CastObce" }, "LongInt", "Kod", Alias = "Kód části obce")]
        [XmlElement(ElementName = "Kod", Namespace = "urn:cz:isvs:ruian:schemas:CastObceIntTypy:v1")]
        public long Kod { get; set; }

        [FieldInfo(new string[] { "CastObce" }, "String", "Nazev", Alias = "Název části obce", Length = 48)]
        [XmlElement(ElementName = "Nazev", Namespace = "urn:cz:isvs:ruian:schemas:CastObceIntTypy:v1")]
        public string Nazev { get; set; }

        /// <summary>
        /// An absent element leaves null. The Nespravny getter then maps true to "1", false to "0"
        /// and null to null.
        /// </summary>
        [XmlElement(ElementName = "Nespravny", Namespace = "urn:cz:isvs:ruian:schemas:CastObceIntTypy:v1")]
        public Nullable<bool> CoiNespravny { get; set; }

        [FieldInfo(new string[] { "CastObce" }, "String", "Nespravny", Alias = "Příznak nesprávnosti", Length = 1)]
        [XmlIgnore]
        public string Nespravny
        {
            get
            {
                if (CoiNespravny.HasValue)
                {
                    return CoiNespravny.Value ? "1" : "0";
                }
                else
                {
                    return null;
                }
            }
        }

        [XmlElement(ElementName = "Obec", Namespace = "urn:cz:isvs:ruian:schemas:CastObceIntTypy:v1")]
        public CoiObec CoiObec { get; set; }

        [ForeignKey(typeof(ObecFeature))]
        [FieldInfo(new string[] { "CastObce" }, "LongInt", "Obec", Alias = "Nadřazená obec")]
        [XmlIgnore]
        public Nullable<Int32> Obec
        {
            get
            {
                // Null both when no Obec element was read and when that element carried no Kod,
                // because ObiKod is nullable too.
                if (this.CoiObec != null)
                {
                    return this.CoiObec.ObiKod;
                }
                else
                {
                    return null;
                }
            }
        }

        [FieldInfo(new string[] { "CastObce" }, "Date", "PlatiOd", Alias = "Začátek platnosti")]
        [XmlElement(ElementName = "PlatiOd", Namespace = "urn:cz:isvs:ruian:schemas:CastObceIntTypy:v1")]
        public Nullable<DateTime> PlatiOd { get; set; }

        [FieldInfo(new string[] { "CastObce" }, "Date", "PlatiDo", Alias = "Konec platnosti")]
        [XmlElement(ElementName = "PlatiDo", Namespace = "urn:cz:isvs:ruian:schemas:CastObceIntTypy:v1")]
        public Nullable<DateTime> PlatiDo { get; set; }

        [FieldInfo(new string[] { "CastObce" }, "Double", "IdTransakce", Alias = "ID transakce v RÚIAN")]
        [XmlElement(ElementName = "IdTransakce", Namespace = "urn:cz:isvs:ruian:schemas:CastObceIntTypy:v1")]
        public Nullable<long> IdTransakce { get; set; }
        
        [FieldInfo(new string[] { "CastObce" }, "Double", "GlobalniIdNavrhuZmeny", Alias = "ID návrhu změny v ISÚI")]
        [XmlElement(ElementName = "GlobalniIdNavrhuZmeny", Namespace = "urn:cz:isvs:ruian:schemas:CastObceIntTypy:v1")]
        public Nullable<long> GlobalniIdNavrhuZmeny { get; set; }

        /// <summary>
        /// Optional, so it stays null when the element is missing, as do PlatiOd, PlatiDo and the
        /// two id properties.
        /// </summary>
        [FieldInfo(new string[] { "CastObce" }, "Date", "DatumVzniku", Alias = "Datum vzniku prvku")]
        [XmlElement(ElementName = "DatumVzniku", Namespace = "urn:cz:isvs:ruian:schemas:CastObceIntTypy:v1")]
        public Nullable<DateTime> DatumVzniku { get; set; }

        [XmlElement(ElementName = "Geometrie", Namespace = "urn:cz:isvs:ruian:schemas:CastObceIntTypy:v1")]
        public CoiGeometrie CoiGeometrie { get; set; }

        [FieldInfo(new string[] { "CastObce" }, "Geometry", "DefinicniBod")]
        [XmlIgnore]
        public PointType DefinicniBod
        {
            get
            {
                // Only two levels are walked here, Geometrie then DefinicniBod, because the point
                // sits directly under DefinicniBod without an AdresniBod wrapper. If either level
                // is missing, the getter returns null.
                if (this.CoiGeometrie != null && this.CoiGeometrie.DefBod != null)
                {
                    return this.CoiGeometrie.DefBod.Point;
                }
                else
                {
                    return null;
                }
            }
        }

    }

    /// <summary>
    /// Holds the Kod of the Obec child. The ObecIntTypy namespace must match the input exactly,
    /// otherwise XmlSerializer skips the element and ObiKod stays null.
    /// </summary>
    public class CoiObec {
        [XmlElement(ElementName = "Kod", Namespace = "urn:cz:isvs:ruian:schemas:ObecIntTypy:v1")]
        public Nullable<Int32> ObiKod { get; set; }
    }
    /// <summary>
    /// CoiGeometrie and CoiDefinicniBod mirror the Geometrie/DefinicniBod/Point nesting. Point is
    /// in the GML 3.2 namespace and is typed as the PointType that OutDataset names.
    /// </summary>
    public class CoiGeometrie {
        [XmlElement(ElementName = "DefinicniBod", Namespace = "urn:cz:isvs:ruian:schemas:CastObceIntTypy:v1")]
        public CoiDefinicniBod DefBod { get; set; }
    }
    public class CoiDefinicniBod {
        [XmlElement(ElementName = "Point", Namespace = "http://www.opengis.net/gml/3.2")]
        public PointType Point { get; set; }
    }
}
