/*
 * Maps a Vusc element from the exchange-format XML through XmlSerializer and exposes derived
 * XmlIgnore properties for the Vusc output dataset. Scalar children are read from the VuscIntTypy
 * namespace. The nested RegionSoudrznosti and Geometrie elements land in wrapper classes. The
 * Nespravny, RegionSoudrznosti and OriginalniHranice getters read those wrappers on every call. No
 * derived value is stored, so replacing a wrapper changes what the next get returns.
 */
using System;
using RALRARIX.GdbFeature.Attributes;
using System.Xml.Serialization;
using RALRARIX.Xml2DotNet.Gml;

namespace RALRARIX.Xml2DotNet.VfrFeatures
{
    [OutDataset("Vusc", typeof(MultiSurfaceType), DatasetAliasName = "Vusc")]
    [FeatureName("Vusc", "VC")]
    [XmlRoot(ElementName = "Vusc", Namespace = "urn:cz:isvs:ruian:schemas:VymennyFormatTypy:v1")]
    public class VuscFeature : GdbFeature.BaseFeature
    {
        /// <summary>
        /// A missing Kod element leaves this at 0, since the property is not nullable.
        /// </summary>
        [FieldInfo(new[] { "Vusc" }, FieldTypes.LongInt, "Kod", Alias = "Kód VÚSC"), PrimaryKey]
        [XmlElement(ElementName = "Kod", Namespace = "urn:cz:isvs:ruian:schemas:VuscIntTypy:v1")]
        public long Kod { get; set; }

        [FieldInfo(new[] { "Vusc" }, FieldTypes.String, "Nazev", Alias = "Název VÚSC", Length = 48)]
        [XmlElement(ElementName = "Nazev", Namespace = "urn:cz:isvs:ruian:schemas:VuscIntTypy:v1")]
        public string Nazev { get; set; }
        /// <summary>
        /// Raw flag from XML; the output receives it only in the string form below.
        /// </summary>
        [XmlElement(ElementName = "Nespravny", Namespace = "urn:cz:isvs:ruian:schemas:VuscIntTypy:v1")]
        public bool? VciNespravny { get; set; }
        [FieldInfo(new[] { "Vusc" }, FieldTypes.String, "Nespravny", Alias = "Příznak nesprávnosti", Length = 1)]
        [XmlIgnore]
        public string Nespravny
        {
            get
            {
                // For example, <Nespravny>true</Nespravny> gives "1", false gives "0", and no
                // element gives null, which fits the Length = 1 field.
                if (!VciNespravny.HasValue)
                {
                    return null;
                }
                return VciNespravny.Value ? "1" : "0";
            }
        }
        [XmlElement(ElementName = "RegionSoudrznosti", Namespace = "urn:cz:isvs:ruian:schemas:VuscIntTypy:v1")]
        public VciRegionSoudrznosti VciRegionSoudrznosti { get; set; }

        /// <summary>
        /// The region code comes from VciRegionSoudrznosti.RsiKod; null is returned when the
        /// RegionSoudrznosti element is absent or has no Kod.
        /// </summary>
        [FieldInfo(new[] { "Vusc" }, FieldTypes.ShortInt, "RegionSoudrznosti", Alias = "Nadřazený region soudržnosti"),
        ForeignKey(typeof(RegionSoudrznostiFeature))]
        [XmlIgnore]
        public int? RegionSoudrznosti
        {
            get
            {
                if (VciRegionSoudrznosti != null)
                {
                    return VciRegionSoudrznosti.RsiKod;
                }
                return null;
            }
        }

        [FieldInfo(new[] { "Vusc" }, FieldTypes.Date, "PlatiOd", Alias = "Začátek platnosti")]
        [XmlElement(ElementName = "PlatiOd", Namespace = "urn:cz:isvs:ruian:schemas:VuscIntTypy:v1")]
        public DateTime? PlatiOd { get; set; }

        [FieldInfo(new[] { "Vusc" }, FieldTypes.Date, "PlatiDo", Alias = "Konec platnosti")]
        [XmlElement(ElementName = "PlatiDo", Namespace = "urn:cz:isvs:ruian:schemas:VuscIntTypy:v1")]
        public DateTime? PlatiDo { get; set; }

        [FieldInfo(new[] { "Vusc" }, FieldTypes.Double, "IdTransakce", Alias = "ID transakce v RÚIAN")]
        [XmlElement(ElementName = "IdTransakce", Namespace = "urn:cz:isvs:ruian:schemas:VuscIntTypy:v1")]
        public long? IdTransakce { get; set; }

        [FieldInfo(new[] { "Vusc" }, FieldTypes.Double, "GlobalniIdNavrhuZmeny", Alias = "ID návrhu změny v ISÚI")]
        [XmlElement(ElementName = "GlobalniIdNavrhuZmeny", Namespace = "urn:cz:isvs:ruian:schemas:VuscIntTypy:v1")]
        public long? GlobalniIdNavrhuZmeny { get; set; }
        [FieldInfo(new[] { "Vusc" }, FieldTypes.String, "NutsLau", Alias = "Kód územního celku v NUTS/LAU", Length = 6)]
        [XmlElement(ElementName = "NutsLau", Namespace = "urn:cz:isvs:ruian:schemas:VuscIntTypy:v1")]
        public string NutsLau { get; set; }
        [FieldInfo(new[] { "Vusc" }, FieldTypes.Date, "DatumVzniku", Alias = "Datum vzniku prvku")]
        [XmlElement(ElementName = "DatumVzniku", Namespace = "urn:cz:isvs:ruian:schemas:VuscIntTypy:v1")]
        public DateTime? DatumVzniku { get; set; }
        [XmlElement(ElementName = "Geometrie", Namespace = "urn:cz:isvs:ruian:schemas:VuscIntTypy:v1")]
        public VciGeometrie VciGeometrie
        { get; set; }
        [FieldInfo(new[] { "Vusc" }, FieldTypes.Geometry, "OriginalniHranice")]
        [XmlIgnore]
        public MultiSurfaceType OriginalniHranice
        {
            get
            {
                // Null is returned for a missing Geometrie, a missing OriginalniHranice, or an
                // OriginalniHranice sent as xsi:nil, which the IsNullable setting on HraniceOrig
                // lets the serializer read as null.
                if (VciGeometrie?.HraniceOrig != null)
                {
                    return VciGeometrie.HraniceOrig.MultiSurface;
                }
                return null;
            }
        }

    }

    /// <summary>
    /// Holds the Kod from the RegSouIntiTypy namespace; an element of the same name in another
    /// namespace is not bound and leaves RsiKod null.
    /// </summary>
    public class VciRegionSoudrznosti
    {
        [XmlElement(ElementName = "Kod", Namespace = "urn:cz:isvs:ruian:schemas:RegSouIntiTypy:v1")]
        public int? RsiKod
        { get; set; }
    }

    public class VciGeometrie
    {
        /// <summary>
        /// IsNullable = true lets the serializer read an xsi:nil OriginalniHranice as a null
        /// reference rather than an empty object.
        /// </summary>
        [XmlElement(ElementName = "OriginalniHranice", Namespace = "urn:cz:isvs:ruian:schemas:VuscIntTypy:v1", IsNullable = true)]
        public VciOriginalniHranice HraniceOrig
        { get; set; }
    }

    public class VciOriginalniHranice
    {
        [XmlElement(ElementName = "MultiSurface", Namespace = "http://www.opengis.net/gml/3.2")]
        public MultiSurfaceType MultiSurface
        { get; set; }

    }
}
