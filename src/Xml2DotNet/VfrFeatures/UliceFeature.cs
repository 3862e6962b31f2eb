/*
 * Maps one Ulice element of the exchange-format XML onto a feature object through XmlSerializer,
 * then exposes flattened read-only properties for the Ulice output dataset. The serializer fills
 * the XmlElement-tagged properties, including the nested UliObec and UliGeometrie wrappers. The
 * XmlIgnore properties that carry FieldInfo read those wrappers on each get and hand out a scalar
 * code, a "1"/"0" flag or the GML multicurve. Nothing is cached, so a derived value follows any
 * later change to a wrapper property.
 */
using System;
using RALRARIX.GdbFeature.Attributes;
using System.Xml.Serialization;
using RALRARIX.Xml2DotNet.Gml;

namespace RALRARIX.Xml2DotNet.VfrFeatures
{
    [OutDataset("Ulice", typeof(MultiCurveType), DatasetAliasName = "Ulice")]
    [FeatureName("Ulice", "UL")]
    [XmlRoot(ElementName = "Ulice", Namespace = "urn:cz:isvs:ruian:schemas:VymennyFormatTypy:v1")]
    public class UliceFeature : GdbFeature.BaseFeature
    {
        /// <summary>
        /// Kod is not nullable, so a record without a Kod element in the UliceIntTypy namespace
        /// deserializes with 0 rather than null.
        /// </summary>
        [FieldInfo(new[] { "Ulice" }, FieldTypes.LongInt, "Kod", Alias = "Kód ulice"), PrimaryKey]
        [XmlElement(ElementName = "Kod", Namespace = "urn:cz:isvs:ruian:schemas:UliceIntTypy:v1")]
        public long Kod { get; set; }

        [FieldInfo(new[] { "Ulice" }, FieldTypes.String, "Nazev", Alias = "Název ulice", Length = 48)]
        [XmlElement(ElementName = "Nazev", Namespace = "urn:cz:isvs:ruian:schemas:UliceIntTypy:v1")]
        public string Nazev { get; set; }
        /// <summary>
        /// Holds the raw XML flag; it has no FieldInfo, so the Nespravny string below is what
        /// carries this value into the output field.
        /// </summary>
        [XmlElement(ElementName = "Nespravny", Namespace = "urn:cz:isvs:ruian:schemas:UliceIntTypy:v1")]
        public bool? UliNespravny
        { get; set; }

        [FieldInfo(new[] { "Ulice" }, FieldTypes.String, "Nespravny", Length = 1)]
        [XmlIgnore]
        public string Nespravny
        { get {
                // Three cases map onto the one-character field: element absent gives null, true
                // gives "1", false gives "0".
                if (!UliNespravny.HasValue)
                {
                    return null;
                }
                return UliNespravny.Value ? "1" : "0";
            } }
        [XmlElement(ElementName = "Obec", Namespace = "urn:cz:isvs:ruian:schemas:UliceIntTypy:v1")]
        public UliObec UliObec
        { get; set; }

        /// <summary>
        /// Flattens the nested Obec element to its code. For example, an Obec element holding Kod
        /// 500011 yields 500011, while a missing Obec element or a missing inner Kod yields null.
        /// </summary>
        [FieldInfo(new[] { "Ulice" }, FieldTypes.LongInt, "Obec", Alias = "Nadřazená obec"),
        ForeignKey(typeof(ObecFeature))]
        [XmlIgnore]
        public int? Obec
        {
            get
            {
                if (UliObec != null)
                {
                    return UliObec.ObiKod;
                }
                return null;
            }
        }

        [FieldInfo(new[] { "Ulice" }, FieldTypes.Date, "PlatiOd", Alias = "Začátek platnosti")]
        [XmlElement(ElementName = "PlatiOd", Namespace = "urn:cz:isvs:ruian:schemas:UliceIntTypy:v1")]
        public DateTime? PlatiOd { get; set; }

        [FieldInfo(new[] { "Ulice" }, FieldTypes.Date, "PlatiDo", Alias = "Konec platnosti")]
        [XmlElement(ElementName = "PlatiDo", Namespace = "urn:cz:isvs:ruian:schemas:UliceIntTypy:v1")]
        public DateTime? PlatiDo { get; set; }

        [FieldInfo(new[] { "Ulice" }, FieldTypes.Double, "IdTransakce", Alias = "ID transakce v RÚIAN")]
        [XmlElement(ElementName = "IdTransakce", Namespace = "urn:cz:isvs:ruian:schemas:UliceIntTypy:v1")]
        public long? IdTransakce { get; set; }

        [FieldInfo(new[] { "Ulice" }, FieldTypes.Double, "GlobalniIdNavrhuZmeny", Alias = "ID návrhu změny v ISÚI")]
        [XmlElement(ElementName = "GlobalniIdNavrhuZmeny", Namespace = "urn:cz:isvs:ruian:schemas:UliceIntTypy:v1")]
        public long? GlobalniIdNavrhuZmeny { get; set; }

        /// <summary>
        /// XmlIgnore keeps this out of deserialization, so it stays null after reading XML and
        /// holds a value only once its setter is called.
        /// </summary>
        [FieldInfo(new[] { "Ulice" }, FieldTypes.String, "Ulice", Alias = "Název ulice a obce", Length = 60)]
        [XmlIgnore]
        public string Ulice { get; set; }
        [XmlElement(ElementName = "Geometrie", Namespace = "urn:cz:isvs:ruian:schemas:UliceIntTypy:v1")]
        public UliGeometrie UliGeometrie
        { get; set; }

        [FieldInfo(new[] { "Ulice" }, FieldTypes.Geometry, "DefinicniCara")]
        [XmlIgnore]
        public MultiCurveType DefinicniCara
        {
            get {
                // The null-conditional chain covers a missing Geometrie and a missing
                // DefinicniCara; both lead to a null geometry instead of an exception.
                if (UliGeometrie?.UliDefinicniCara != null)
                {
                    return UliGeometrie.UliDefinicniCara.MultiCurve;
                }
                return null;
            }
        }

    }

    /// <summary>
    /// Each wrapper mirrors one nested XML level, and its child sits in its own namespace
    /// (ObecIntTypy here, GML 3.2 for the curve); an element in any other namespace is not matched
    /// and leaves the property null.
    /// </summary>
    public class UliObec
    {
        [XmlElement(ElementName = "Kod", Namespace = "urn:cz:isvs:ruian:schemas:ObecIntTypy:v1")]
        public int? ObiKod
        { get; set; }
    }

    public class UliGeometrie
    {
        [XmlElement(ElementName = "DefinicniCara", Namespace = "urn:cz:isvs:ruian:schemas:UliceIntTypy:v1")]
        public UliDefinicniCara UliDefinicniCara
        { get; set; }
    }

    public class UliDefinicniCara {
        [XmlElement(ElementName = "MultiCurve", Namespace = "http://www.opengis.net/gml/3.2")]
        public MultiCurveType MultiCurve
        { get; set; }

    }
}
