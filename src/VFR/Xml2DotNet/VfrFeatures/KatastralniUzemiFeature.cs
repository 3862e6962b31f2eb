/*
 * Reads one KatastralniUzemi element of the exchange XML into a flat record. XmlSerializer fills
 * the annotated properties and nested holders. XmlIgnore getters then derive two flag values, the
 * parent Obec code and the original boundary from them, recomputing on each read. Each nested hop
 * is null-checked, so missing elements give null; only the non-nullable Kod falls back to 0.
 * Unlike the point-based features, the geometry here is a MultiSurfaceType, matching the type
 * named in OutDataset.
 */
using RALRARIX.VFR.GdbFeature;
using RALRARIX.VFR.GdbFeature.Attributes;
using RALRARIX.VFR.Xml2DotNet.Gml;
using System;
using System.Xml.Serialization;

namespace RALRARIX.VFR.Xml2DotNet.VfrFeatures {

    /// <summary>
    /// Objektová třída KatastralniUzemi Katastrální území(dále jen území) je územní jednotkou se
    /// zachyceným územím pro evidované nemovitosti. Katastrální území je složeno z jednoho nebo
    /// ze dvou oddělených územních celků. Obec je složena z jednoho nebo z více území.
    /// </summary>
    [FeatureName("KatastralniUzemi", "KU")]
    [OutDataset("KatastralniUzemi", typeof(MultiSurfaceType), DatasetAliasName = "Katastralní území")]
    [XmlRoot(ElementName = "KatastralniUzemi", Namespace = "urn:cz:isvs:ruian:schemas:VymennyFormatTypy:v1")]
    public class KatastralniUzemiFeature : BaseFeature {
        /// <summary>
        /// Non-nullable primary key: if no Kod element in KatUzIntTypy is present, the value is 0.
        /// </summary>
        [PrimaryKey]
        [FieldInfo(new string[] { "KatastralniUzemi" }, "LongInt", "Kod", Alias = "Kód katastrálního území")]
        [XmlElement(ElementName = "Kod", Namespace = "urn:cz:isvs:ruian:schemas:KatUzIntTypy:v1")]
        public long Kod { get; set; }

        [FieldInfo(new string[] { "KatastralniUzemi" }, "String", "Nazev", Alias = "Název katastrálního území", Length = 48)]
        [XmlElement(ElementName = "Nazev", Namespace = "urn:cz:isvs:ruian:schemas:KatUzIntTypy:v1")]
        public string Nazev { get; set; }

        [XmlElement(ElementName = "Nespravny", Namespace = "urn:cz:isvs:ruian:schemas:KatUzIntTypy:v1")]
        public Nullable<bool> KuiNespravny { get; set; }

        [FieldInfo(new string[] { "KatastralniUzemi" }, "String", "Nespravny", Alias = "Příznak nesprávnosti", Length = 1)]
        [XmlIgnore]
        public string Nespravny
        {
            get
            {
                // Maps true to "1", false to "0", and a missing element to null.
                if (KuiNespravny.HasValue)
                {
                    return KuiNespravny.Value ? "1" : "0";
                }
                else
                {
                    return null;
                }
            }
        }

        [XmlElement(ElementName = "ExistujeDigitalniMapa", Namespace = "urn:cz:isvs:ruian:schemas:KatUzIntTypy:v1")]
        public Nullable<bool> KuiExistujeDigitalniMapa { get; set; }

        [FieldInfo(new string[] { "KatastralniUzemi" }, "String", "ExistujeDigitalniMapa", Alias = "Příznak existence digitální mapy", Length = 1)]
        [XmlIgnore]
        public Nullable<short> ExistujeDigitalniMapa
        {
            get
            {
                // Unlike Nespravny, this flag is returned as a short, 1 or 0. It is null when the
                // ExistujeDigitalniMapa element is absent.
                if (KuiExistujeDigitalniMapa.HasValue)
                {
                    return (KuiExistujeDigitalniMapa.Value) ? (short)1 : (short)0;
                }
                else
                {
                    return null;
                }
            }
        }

        [XmlElement(ElementName = "Obec", Namespace = "urn:cz:isvs:ruian:schemas:KatUzIntTypy:v1")]
        public KuiObec KuiObec { get; set; }

        [ForeignKey(typeof(ObecFeature))]
        [FieldInfo(new string[] { "KatastralniUzemi" }, "LongInt", "Obec", Alias = "Nadřazená obec")]
        [XmlIgnore]
        public Nullable<Int32> Obec
        {
            get
            {
                // Null when there is no Obec element, and also when that element has no Kod, since
                // ObiKod is nullable.
                if (this.KuiObec != null)
                {
                    return this.KuiObec.ObiKod;
                }
                else
                {
                    return null;
                }
            }
        }

        [FieldInfo(new string[] { "KatastralniUzemi" }, "Date", "PlatiOd", Alias = "Začátek platnosti")]
        [XmlElement(ElementName = "PlatiOd", Namespace = "urn:cz:isvs:ruian:schemas:KatUzIntTypy:v1")]
        public Nullable<DateTime> PlatiOd { get; set; }

        [FieldInfo(new string[] { "KatastralniUzemi" }, "Date", "PlatiDo", Alias = "Konec platnosti")]
        [XmlElement(ElementName = "PlatiDo", Namespace = "urn:cz:isvs:ruian:schemas:KatUzIntTypy:v1")]
        public Nullable<DateTime> PlatiDo { get; set; }

        [FieldInfo(new string[] { "KatastralniUzemi" }, "Double", "IdTransakce", Alias = "ID transakce v RÚIAN")]
        [XmlElement(ElementName = "IdTransakce", Namespace = "urn:cz:isvs:ruian:schemas:KatUzIntTypy:v1")]
        public Nullable<long> IdTransakce { get; set; }
        
        [FieldInfo(new string[] { "KatastralniUzemi" }, "Double", "GlobalniIdNavrhuZmeny", Alias = "ID návrhu změny v ISÚI")]
        [XmlElement(ElementName = "GlobalniIdNavrhuZmeny", Namespace = "urn:cz:isvs:ruian:schemas:KatUzIntTypy:v1")]
        public Nullable<long> GlobalniIdNavrhuZmeny { get; set; }

        /// <summary>
        /// Read directly from the RizeniId element into a nullable long, so an absent element
        /// leaves null.
        /// </summary>
        [FieldInfo(new string[] { "KatastralniUzemi" }, "Double", "RizeniId", Alias = "ID řízení v ISKN")]
        [XmlElement(ElementName = "RizeniId", Namespace = "urn:cz:isvs:ruian:schemas:KatUzIntTypy:v1")]
        public Nullable<long> RizeniId { get; set; }

        [FieldInfo(new string[] { "KatastralniUzemi" }, "Date", "DatumVzniku", Alias = "Datum vzniku prvku")]
        [XmlElement(ElementName = "DatumVzniku", Namespace = "urn:cz:isvs:ruian:schemas:KatUzIntTypy:v1")]
        public Nullable<DateTime> DatumVzniku { get; set; }

        [XmlElement(ElementName = "Geometrie", Namespace = "urn:cz:isvs:ruian:schemas:KatUzIntTypy:v1")]
        public KuiGeometrie KuiGeometrie { get; set; }

        [FieldInfo(new string[] { "KatastralniUzemi" }, "Geometry", "OriginalniHranice")]
        [XmlIgnore]
        public MultiSurfaceType OriginalniHranice
        {
            get
            {
                // Null when Geometrie is missing, or when OriginalniHranice is missing or nil.
                // Otherwise it returns the parsed multi-surface, which may itself be null if the
                // GML MultiSurface child was absent.
                if (this.KuiGeometrie != null && this.KuiGeometrie.HraniceOrig != null)
                {
                    return this.KuiGeometrie.HraniceOrig.MultiSurface;
                }
                else
                {
                    return null;
                }
            }
        }

    }

    /// <summary>
    /// Holds the Kod of the Obec child. The ObecIntTypy namespace must match the input exactly, or
    /// XmlSerializer skips the element and ObiKod stays null.
    /// </summary>
    public class KuiObec {
        [XmlElement(ElementName = "Kod", Namespace = "urn:cz:isvs:ruian:schemas:ObecIntTypy:v1")]
        public Nullable<Int32> ObiKod { get; set; }
    }
    public class KuiGeometrie {
        /// <summary>
        /// IsNullable = true lets the element arrive as xsi:nil="true". XmlSerializer then sets
        /// HraniceOrig to null, which OriginalniHranice treats like a missing element.
        /// </summary>
        [XmlElement(ElementName = "OriginalniHranice", Namespace = "urn:cz:isvs:ruian:schemas:KatUzIntTypy:v1", IsNullable=true)]
        public KuiOriginalniHranice HraniceOrig { get; set; }
    }
    /// <summary>
    /// Wraps the MultiSurface element from the GML 3.2 namespace, so that OriginalniHranice can
    /// return it as a MultiSurfaceType.
    /// </summary>
    public class KuiOriginalniHranice {
        [XmlElement(ElementName = "MultiSurface", Namespace = "http://www.opengis.net/gml/3.2")]
        public MultiSurfaceType MultiSurface { get; set; }
    }
}
