/*
 * Maps one KatastralniUzemi XML element onto KatastralniUzemiFeature through
 * System.Xml.Serialization attributes, with its geometry given as a MultiSurfaceType rather than a
 * point. Nested elements land in the wrappers KuiObec, KuiGeometrie and KuiOriginalniHranice. The
 * read-only properties Nespravny, ExistujeDigitalniMapa, Obec and OriginalniHranice derive flat
 * values from those wrappers on each access. Two flags arrive as nullable booleans and are
 * re-expressed, one as a "1"/"0" string and one as a short, and both keep null for a missing
 * element.
 */
using RALRARIX.GdbFeature;
using System;
using RALRARIX.Xml2DotNet.Gml;
using RALRARIX.GdbFeature.Attributes;
using System.Xml.Serialization;

namespace RALRARIX.Xml2DotNet.VfrFeatures
{
    [FeatureName("KatastralniUzemi", "KU")]
    [OutDataset("KatastralniUzemi", typeof(MultiSurfaceType), DatasetAliasName = "Katastralní území")]
    [XmlRoot(ElementName = "KatastralniUzemi", Namespace = "urn:cz:isvs:ruian:schemas:VymennyFormatTypy:v1")]
    public class KatastralniUzemiFeature : BaseFeature
    {
        /// <summary>
        /// A missing Kod element leaves 0, since the property is a non-nullable long.
        /// </summary>
        [PrimaryKey]
        [FieldInfo(new[] { "KatastralniUzemi" }, "LongInt", "Kod", Alias = "Kód katastrálního území")]
        [XmlElement(ElementName = "Kod", Namespace = "urn:cz:isvs:ruian:schemas:KatUzIntTypy:v1")]
        public long Kod { get; set; }

        [FieldInfo(new[] { "KatastralniUzemi" }, "String", "Nazev", Alias = "Název katastrálního území", Length = 48)]
        [XmlElement(ElementName = "Nazev", Namespace = "urn:cz:isvs:ruian:schemas:KatUzIntTypy:v1")]
        public string Nazev { get; set; }

        [XmlElement(ElementName = "Nespravny", Namespace = "urn:cz:isvs:ruian:schemas:KatUzIntTypy:v1")]
        public bool? KuiNespravny { get; set; }
        
        [FieldInfo(new[] { "KatastralniUzemi" }, "String", "Nespravny", Alias = "Příznak nesprávnosti", Length = 1)]
        [XmlIgnore]
        public string Nespravny
        {
            get
            {
                // true gives "1", false gives "0", and a missing element gives null.
                if (KuiNespravny == null) return null;
                if (KuiNespravny.Value) return "1"; // Prvek je nesprávný
                return "0";// Prvek není nesprávný
            }
        }

        /// <summary>
        /// Raw value of ExistujeDigitalniMapa; it stays null when that element is not in the input.
        /// </summary>
        [XmlElement(ElementName = "ExistujeDigitalniMapa", Namespace = "urn:cz:isvs:ruian:schemas:KatUzIntTypy:v1")]
        public bool? KuiExistujeDigitalniMapa { get; set; }

        [FieldInfo(new[] { "KatastralniUzemi" }, "String", "ExistujeDigitalniMapa", Alias = "Příznak existence digitální mapy", Length = 1)]
        [XmlIgnore]
        public short? ExistujeDigitalniMapa {
            get
            {
                // Maps the flag to a short rather than a string: true gives 1, false gives 0, and
                // a missing element gives null.
                if (KuiExistujeDigitalniMapa == null)
                    return null;
                if (KuiExistujeDigitalniMapa.Value == true)
                    return 1;
                return 0;
            }
        }

        [XmlElement(ElementName = "Obec", Namespace = "urn:cz:isvs:ruian:schemas:KatUzIntTypy:v1")]
        public KuiObec KuiObec { get;set; }

        [ForeignKey(typeof(ObecFeature))]
        [FieldInfo(new[] { "KatastralniUzemi" }, "LongInt", "Obec", Alias = "Nadřazená obec" )]
        [XmlIgnore]
        public int? Obec {
            get
            {
                // Null when the Obec element or its inner Kod is missing.
                if (KuiObec != null)
                    return KuiObec.ObiKod;
                return null;
            }
        }

        [FieldInfo(new[] { "KatastralniUzemi" }, "Date", "PlatiOd", Alias = "Začátek platnosti")]
        [XmlElement(ElementName = "PlatiOd", Namespace = "urn:cz:isvs:ruian:schemas:KatUzIntTypy:v1")]
        public DateTime? PlatiOd { get; set; }

        [FieldInfo(new[] { "KatastralniUzemi" }, "Date", "PlatiDo", Alias = "Konec platnosti")]
        [XmlElement(ElementName = "PlatiDo", Namespace = "urn:cz:isvs:ruian:schemas:KatUzIntTypy:v1")]
        public DateTime? PlatiDo { get; set; }

        [FieldInfo(new[] { "KatastralniUzemi" }, "Double", "IdTransakce", Alias = "ID transakce v RÚIAN")]
        [XmlElement(ElementName = "IdTransakce", Namespace = "urn:cz:isvs:ruian:schemas:KatUzIntTypy:v1")]
        public long? IdTransakce { get; set; }

        [FieldInfo(new[] { "KatastralniUzemi" }, "Double", "GlobalniIdNavrhuZmeny", Alias = "ID návrhu změny v ISÚI")]
        [XmlElement(ElementName = "GlobalniIdNavrhuZmeny", Namespace = "urn:cz:isvs:ruian:schemas:KatUzIntTypy:v1")]
        public long? GlobalniIdNavrhuZmeny { get; set; }

        /// <summary>
        /// RizeniId appears only in this feature among the three; it stays null when its element is
        /// absent.
        /// </summary>
        [FieldInfo(new[] { "KatastralniUzemi" }, "Double", "RizeniId", Alias = "ID řízení v ISKN")]
        [XmlElement(ElementName = "RizeniId", Namespace = "urn:cz:isvs:ruian:schemas:KatUzIntTypy:v1")]
        public long? RizeniId { get; set; }

        [FieldInfo(new[] { "KatastralniUzemi" }, "Date", "DatumVzniku", Alias = "Datum vzniku prvku")]
        [XmlElement(ElementName = "DatumVzniku", Namespace = "urn:cz:isvs:ruian:schemas:KatUzIntTypy:v1")]
        public DateTime? DatumVzniku { get; set; }


        [XmlElement(ElementName = "Geometrie", Namespace = "urn:cz:isvs:ruian:schemas:KatUzIntTypy:v1")]
        public KuiGeometrie KuiGeometrie { get; set; }

        [FieldInfo(new[] { "KatastralniUzemi" }, "Geometry", "OriginalniHranice")]
        [XmlIgnore]
        public MultiSurfaceType OriginalniHranice {
            get {
                // Null when Geometrie or OriginalniHranice is missing; an OriginalniHranice that
                // is present but has no MultiSurface child passes its null MultiSurface through.
                if (KuiGeometrie != null && KuiGeometrie.HraniceOrig != null)
                    return KuiGeometrie.HraniceOrig.MultiSurface;
                return null;
            }
        }
    }

    public class KuiObec
    {
        [XmlElement(ElementName = "Kod", Namespace = "urn:cz:isvs:ruian:schemas:ObecIntTypy:v1")]
        public int? ObiKod { get; set; }
    }

    public class KuiGeometrie
    {
        /// <summary>
        /// IsNullable lets an OriginalniHranice element marked xsi:nil read as a null HraniceOrig,
        /// which OriginalniHranice then reports as null.
        /// </summary>
        [XmlElement(ElementName = "OriginalniHranice", Namespace = "urn:cz:isvs:ruian:schemas:KatUzIntTypy:v1", IsNullable = true)]
        public KuiOriginalniHranice HraniceOrig { get; set; }
    }

    public class KuiOriginalniHranice
    {
        /// <summary>
        /// The MultiSurface child is matched in the GML 3.2 namespace and read into a
        /// MultiSurfaceType.
        /// </summary>
        [XmlElement(ElementName = "MultiSurface", Namespace = "http://www.opengis.net/gml/3.2")]
        public MultiSurfaceType MultiSurface { get; set; }
    }
}
