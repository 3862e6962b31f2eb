/*
 * Holds one Okres record as read by System.Xml.Serialization and exposes it as flat field values
 * for the "Okres" output dataset. The serializer fills the XmlElement properties, including the
 * wrapper objects OkiVusc and OkiGeometrie whose elements sit in other schema namespaces. The
 * XmlIgnore getters then flatten these: Vusc reads OkiVusc.VciKod, OriginalniHranice reads
 * OkiGeometrie.HraniceOrig.MultiSurface, and Nespravny turns the flag into text. Those getters are
 * computed on every read and store nothing, so they only show data after deserialization has run;
 * before that they return null.
 */
using RALRARIX.GdbFeature;
using RALRARIX.GdbFeature.Attributes;
using RALRARIX.Xml2DotNet.Gml;
using System;
using System.Xml.Serialization;

namespace RALRARIX.Xml2DotNet.VfrFeatures
{
    /// <summary>
    /// Okres
    /// </summary>
    [FeatureName("Okres", "OK")]
    [OutDataset("Okres", typeof(MultiSurfaceType), DatasetAliasName = "Okres")]
    [XmlRoot(ElementName = "Okres",
        Namespace ="urn:cz:isvs:ruian:schemas:VymennyFormatTypy:v1")]
    public class OkresFeature : BaseFeature
    {
        /// <summary>
        /// Kód okresu
        /// </summary>
        [PrimaryKey]
        [FieldInfo(new[] { "Okres" }, FieldTypes.LongInt, "Kod", Alias = "Kód okresu")]
        [XmlElement(ElementName="Kod", Namespace ="urn:cz:isvs:ruian:schemas:OkresIntTypy:v1")]
        public long Kod { get; set; }

        /// <summary>
        /// Název okresu
        /// </summary>
        [FieldInfo(new[] { "Okres" }, FieldTypes.String, "Nazev", Alias = "Název okresu", Length = 48)]
        [XmlElement(ElementName = "Nazev", Namespace = "urn:cz:isvs:ruian:schemas:OkresIntTypy:v1")]
        public string Nazev { get; set; }

        /// <summary>
        /// Příznak nesprávnosti záznamu
        /// </summary>
        [XmlElement(ElementName = "Nespravny", Namespace = "urn:cz:isvs:ruian:schemas:OkresIntTypy:v1")]
        public bool? OkiNespravny { get; set; }

        /// <summary>
        /// Příznak nesprávnosti
        /// </summary>
        [FieldInfo(new[] { "Okres" }, FieldTypes.String, "Nespravny", Alias = "Příznak nesprávnosti", Length = 1)]
        [XmlIgnore]
        public string Nespravny
        {
            // Gives the record's flag as the one-character string declared by its FieldInfo
            // (Length = 1), built from the deserialized OkiNespravny: true gives "1" and false
            // gives "0".
            get
            {
                // A missing Nespravny element leaves OkiNespravny without a value, and the field
                // then stays null instead of being written as "0".
                if (!OkiNespravny.HasValue)
                    return null;
                else
                    return OkiNespravny.Value ? "1" : "0";
            }
        }

        /// <summary>
        /// Nadřazený VÚSC
        /// </summary>
        [XmlElement(ElementName = "Vusc", Namespace = "urn:cz:isvs:ruian:schemas:OkresIntTypy:v1")]
        public OkiVusc OkiVusc { get; set; }
        /// <summary>
        /// Nadřazený VÚSC
        /// </summary>
        [ForeignKey(typeof(VuscFeature))]
        [FieldInfo(new[] { "Okres" }, FieldTypes.ShortInt, "Vusc", Alias = "Nadřazený VÚSC")]
        [XmlIgnore]
        public int? Vusc
        {
            // Reads the parent unit's code through the nested Vusc element. The null-conditional
            // operator returns null when the element is absent, and VciKod is null when Kod is
            // missing inside it. Either way the ForeignKey field comes out empty and no exception
            // is thrown. For example, a nested Kod of 19 gives Vusc = 19.
            get { return OkiVusc?.VciKod; }
        }

        /// <summary>
        /// Začátek platnosti
        /// </summary>
        [FieldInfo(new[] { "Okres" }, FieldTypes.Date, "PlatiOd", Alias = "Začátek platnosti")]
        [XmlElement(ElementName = "PlatiOd", Namespace = "urn:cz:isvs:ruian:schemas:OkresIntTypy:v1")]
        public DateTime? PlatiOd { get; set; }

        /// <summary>
        /// Konec platnosti
        /// </summary>
        [FieldInfo(new[] { "Okres" }, FieldTypes.Date, "PlatiDo", Alias = "Konec platnosti")]
        [XmlElement(ElementName = "PlatiDo", Namespace = "urn:cz:isvs:ruian:schemas:OkresIntTypy:v1")]
        public DateTime? PlatiDo { get; set; }

        /// <summary>
        /// ID transakce v RÚIAN
        /// </summary>
        [FieldInfo(new[] { "Okres" }, FieldTypes.Double, "IdTransakce", Alias = "ID transakce v RÚIAN")]
        [XmlElement(ElementName = "IdTransakce", Namespace = "urn:cz:isvs:ruian:schemas:OkresIntTypy:v1")]
        public long? IdTransakce { get; set; }

        /// <summary>
        /// ID návrhu změny v ISÚI
        /// </summary>
        [FieldInfo(new[] { "Okres" }, FieldTypes.Double, "GlobalniIdNavrhuZmeny", Alias = "ID návrhu změny v ISÚI")]
        [XmlElement(ElementName = "GlobalniIdNavrhuZmeny",
            Namespace = "urn:cz:isvs:ruian:schemas:OkresIntTypy:v1")]
        public long? GlobalniIdNavrhuZmeny { get; set; }

        /// <summary>
        /// Kód územního celku v NUTS/LAU
        /// </summary>
        [FieldInfo(new[] { "Okres" }, FieldTypes.String, "NutsLau", Alias = "Kód územního celku v NUTS/LAU", Length = 6)]
        [XmlElement(ElementName = "NutsLau",
            Namespace = "urn:cz:isvs:ruian:schemas:OkresIntTypy:v1")]
        public string NutsLau { get; set; }

        /// <summary>
        /// Datum vzniku prvku
        /// </summary>
        [FieldInfo(new[] { "Okres" }, FieldTypes.Date, "DatumVzniku", Alias = "Datum vzniku prvku")]
        [XmlElement(ElementName = "DatumVzniku", Namespace = "urn:cz:isvs:ruian:schemas:OkresIntTypy:v1")]
        public DateTime? DatumVzniku { get; set; }

        /// <summary>
        /// Geometrie
        /// </summary>
        [XmlElement(ElementName = "Geometrie",
            Namespace = "urn:cz:isvs:ruian:schemas:OkresIntTypy:v1")]
        public OkiGeometrie OkiGeometrie { get; set; }
        /// <summary>
        /// Originální hranice
        /// </summary>
        [XmlIgnore]
        [FieldInfo(new[] { "Okres" }, FieldTypes.Geometry, "OriginalniHranice")]
        public MultiSurfaceType OriginalniHranice
        {
            // Takes the boundary geometry down two levels of wrapper objects, Geometrie then
            // OriginalniHranice, so it can be handed out as the dataset's single MultiSurfaceType
            // geometry field.
            get 
            {
                // Guards against a missing Geometrie element and a missing or xsi:nil
                // OriginalniHranice. IsNullable = true makes the serializer leave HraniceOrig null
                // for a nil element. A present wrapper with no MultiSurface child still returns
                // null.
                if (OkiGeometrie?.HraniceOrig != null)
                    return OkiGeometrie.HraniceOrig.MultiSurface;
                else
                    return null;
            }
        }
    }

    /// <summary>
    /// VUSC
    /// </summary>
    public class OkiVusc
    {
        /// <summary>
        /// Kód
        /// </summary>
        [XmlElement(ElementName = "Kod", Namespace = "urn:cz:isvs:ruian:schemas:VuscIntTypy:v1")]
        public int? VciKod { get; set; }
    }
    /// <summary>
    /// Geometrie
    /// </summary>
    public class OkiGeometrie
    {
        /// <summary>
        /// Originální hranice
        /// </summary>
        [XmlElement(ElementName = "OriginalniHranice", Namespace = "urn:cz:isvs:ruian:schemas:OkresIntTypy:v1",
            IsNullable = true)]
        public OkiOriginalniHranice HraniceOrig { get; set; }
    }
    /// <summary>
    /// Originální hranice
    /// </summary>
    public class OkiOriginalniHranice
    {
        /// <summary>
        /// MultiSurface
        /// </summary>
        [XmlElement(ElementName = "MultiSurface", Namespace = "http://www.opengis.net/gml/3.2")]
        public MultiSurfaceType MultiSurface { get; set; }
    }
}
