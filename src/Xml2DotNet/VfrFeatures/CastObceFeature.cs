/*
 * Maps one CastObce XML element onto CastObceFeature through System.Xml.Serialization attributes,
 * with the nested Obec code and definition point captured by the wrappers CoiObec, CoiGeometrie
 * and CoiDefinicniBod. The read-only properties Nespravny, Obec and DefinicniBod recompute their
 * values from those wrappers on each access. They return null wherever an element along the path
 * is missing.
 */
using RALRARIX.GdbFeature;
using RALRARIX.GdbFeature.Attributes;
using RALRARIX.Xml2DotNet.Gml;
using System;
using System.Xml.Serialization;

namespace RALRARIX.Xml2DotNet.VfrFeatures
{
    [FeatureName("CastObce", "CO")]
    [OutDataset("CastObce", typeof(PointType), DatasetAliasName = "Část obce")]
    [XmlRoot(ElementName = "CastObce", Namespace = "urn:cz:isvs:ruian:schemas:VymennyFormatTypy:v1")]
    public class CastObceFeature : BaseFeature
    {
        /// <summary>
        /// A missing Kod element leaves 0, since the property is a non-nullable long.
        /// </summary>
        [PrimaryKey]
        [FieldInfo(new[] { "CastObce" }, "LongInt", "Kod", Alias = "Kód části obce")]
        [XmlElement(ElementName = "Kod", Namespace = "urn:cz:isvs:ruian:schemas:CastObceIntTypy:v1")]
        public long Kod { get; set; }

        [FieldInfo(new[] { "CastObce" }, "String", "Nazev", Alias = "Název části obce", Length = 48)]
        [XmlElement(ElementName = "Nazev", Namespace = "urn:cz:isvs:ruian:schemas:CastObceIntTypy:v1")]
        public string Nazev { get; set; }

        [XmlElement(ElementName = "Nespravny", Namespace = "urn:cz:isvs:ruian:schemas:CastObceIntTypy:v1")]
        public bool? CoiNespravny { get; set; }
        
        [FieldInfo(new[] { "CastObce" }, "String", "Nespravny", Alias = "Příznak nesprávnosti", Length = 1)]
        [XmlIgnore]
        public string Nespravny
        {
            // Returns "1" for a true CoiNespravny, "0" for false, and null when the element was
            // absent.
            get
            {
                if (CoiNespravny == null) return null;
                if (CoiNespravny.Value) return "1"; // Prvek je nesprávný
                return "0";// Prvek není nesprávný
            }
        }

        [XmlElement(ElementName = "Obec", Namespace = "urn:cz:isvs:ruian:schemas:CastObceIntTypy:v1")]
        public CoiObec CoiObec { get;set; }

        [ForeignKey(typeof(ObecFeature))]
        [FieldInfo(new[] { "CastObce" }, "LongInt", "Obec", Alias = "Nadřazená obec" )]
        [XmlIgnore]
        public int? Obec {
            get
            {
                // Null both when the Obec element is missing and when it lacks a Kod, since ObiKod
                // is nullable.
                if (CoiObec != null)
                    return CoiObec.ObiKod;
                return null;
            }
        }

        [FieldInfo(new[] { "CastObce" }, "Date", "PlatiOd", Alias = "Začátek platnosti")]
        [XmlElement(ElementName = "PlatiOd", Namespace = "urn:cz:isvs:ruian:schemas:CastObceIntTypy:v1")]
        public DateTime? PlatiOd { get; set; }

        [FieldInfo(new[] { "CastObce" }, "Date", "PlatiDo", Alias = "Konec platnosti")]
        [XmlElement(ElementName = "PlatiDo", Namespace = "urn:cz:isvs:ruian:schemas:CastObceIntTypy:v1")]
        public DateTime? PlatiDo { get; set; }

        [FieldInfo(new[] { "CastObce" }, "Double", "IdTransakce", Alias = "ID transakce v RÚIAN")]
        [XmlElement(ElementName = "IdTransakce", Namespace = "urn:cz:isvs:ruian:schemas:CastObceIntTypy:v1")]
        public long? IdTransakce { get; set; }

        [FieldInfo(new[] { "CastObce" }, "Double", "GlobalniIdNavrhuZmeny", Alias = "ID návrhu změny v ISÚI")]
        [XmlElement(ElementName = "GlobalniIdNavrhuZmeny", Namespace = "urn:cz:isvs:ruian:schemas:CastObceIntTypy:v1")]
        public long? GlobalniIdNavrhuZmeny { get; set; }

        /// <summary>
        /// DatumVzniku has no counterpart in AdresniMistoFeature; like the other dates, it stays
        /// null when its element is absent.
        /// </summary>
        [FieldInfo(new[] { "CastObce" }, "Date", "DatumVzniku", Alias = "Datum vzniku prvku")]
        [XmlElement(ElementName = "DatumVzniku", Namespace = "urn:cz:isvs:ruian:schemas:CastObceIntTypy:v1")]
        public DateTime? DatumVzniku { get; set; }


        [XmlElement(ElementName = "Geometrie", Namespace = "urn:cz:isvs:ruian:schemas:CastObceIntTypy:v1")]
        public CoiGeometrie CoiGeometrie { get; set; }

        [FieldInfo(new[] { "CastObce" }, "Geometry", "DefinicniBod")]
        [XmlIgnore]
        public PointType DefinicniBod {
            get {
                // Only two levels here: the GML point sits directly inside DefinicniBod, without
                // the AdresniBod level used for AdresniMisto. A Geometrie element without
                // DefinicniBod gives null.
                if (CoiGeometrie != null && CoiGeometrie.DefBod != null)
                    return CoiGeometrie.DefBod.Point;
                return null;
            }
        }
    }

    /// <summary>
    /// Holds the nested Obec Kod, which is read in the ObecIntTypy namespace rather than the
    /// CastObce one.
    /// </summary>
    public class CoiObec
    {
        [XmlElement(ElementName = "Kod", Namespace = "urn:cz:isvs:ruian:schemas:ObecIntTypy:v1")]
        public int? ObiKod { get; set; }
    }

    public class CoiGeometrie
    {
        [XmlElement(ElementName = "DefinicniBod", Namespace = "urn:cz:isvs:ruian:schemas:CastObceIntTypy:v1")]
        public CoiDefinicniBod DefBod { get; set; }
    }

    /// <summary>
    /// Receives the GML 3.2 Point child of DefinicniBod as a PointType.
    /// </summary>
    public class CoiDefinicniBod
    {
        [XmlElement(ElementName = "Point", Namespace = "http://www.opengis.net/gml/3.2")]
        public PointType Point { get; set; }
    }
}
