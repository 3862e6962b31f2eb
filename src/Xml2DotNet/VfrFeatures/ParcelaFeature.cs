/*
 * Reads one Parcela record with System.Xml.Serialization and feeds two output datasets: "Parcela"
 * with polygon geometry and "ParcelaDefinicniBod" with a point. Each FieldInfo lists which of the
 * two datasets receives the field. Most attributes go to both, while the boundary geometries and
 * Zdroj go only to "Parcela", and DefinicniBod and KatUzCisPar go only to the point dataset. The
 * XmlIgnore getters compute their values from deserialized properties: the parcel number text, the
 * geometry source code and the geometries nested in PaiGeometrie. The two XmlArray lists carry the
 * related BonitovaneDily and ZpusobyOchranyPozemku items declared by the RelatedDataset
 * attributes.
 */
using RALRARIX.GdbFeature;
using RALRARIX.GdbFeature.Attributes;
using RALRARIX.Xml2DotNet.Gml;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using RALRARIX.Xml2DotNet.VfrFeatures.VfrRelatedFeatures;

namespace RALRARIX.Xml2DotNet.VfrFeatures
{
    /// <summary>
    /// Parcela katastru nemovitostí je parcela evidovaná v katastru nemovitostí.
    /// </summary>
    [FeatureName("Parcela", "PA")]
    [RelatedDataset("BonitovaneDily")]
    [RelatedDataset("ZpusobyOchranyPozemku")]
    [OutDataset("Parcela", typeof(MultiSurfaceType), DatasetAliasName = "Parcely KN")]
    [OutDataset("ParcelaDefinicniBod", typeof(PointType), DatasetAliasName = "Definiční bod parcely")]
    [XmlRoot(ElementName = "Parcela",
        Namespace = "urn:cz:isvs:ruian:schemas:VymennyFormatTypy:v1")]
    public class ParcelaFeature : BaseFeature
    {
        /// <summary>
        /// Jednoznačný identifikátor parcely. Jedná se o primární klíč.
        /// </summary>
        [XmlElement(ElementName = "Id", Namespace = "urn:cz:isvs:ruian:schemas:ParcelaIntTypy:v1")]
        [FieldInfo(new[] { "Parcela", "ParcelaDefinicniBod" }, 
            FieldTypes.Double, 
            "Id", 
            Alias = "Jednoznačný identifikátor parcely")]
        [PrimaryKey]
        public long Id { get; set; }

        /// <summary>
        /// Příznak nesprávnosti záznamu
        /// </summary>
        [XmlElement(ElementName = "Nespravny", Namespace = "urn:cz:isvs:ruian:schemas:ParcelaIntTypy:v1")]
        public bool? PaiNespravny { get; set; }
        /// <summary>
        /// Příznak nesprávnosti
        /// </summary>
        [XmlIgnore]
        [FieldInfo(new[] { "Parcela", "ParcelaDefinicniBod" },
            FieldTypes.String,
            "Nespravny",
            Alias = "Příznak nesprávnosti",
            Length = 1)]
        public string Nespravny
        {
            // Encodes the nullable PaiNespravny flag as "1" or "0" for the one-character text
            // field written to both datasets.
            get
            {
                // Null here means the Nespravny element was absent. The field is left empty rather
                // than defaulting to "0".
                if (!PaiNespravny.HasValue)
                    return null;
                else
                    return PaiNespravny.Value ? "1" : "0";
            }
        }

        /// <summary>
        /// Kmenové parcelní číslo
        /// </summary>
        [FieldInfo(new[] { "Parcela", "ParcelaDefinicniBod" },
            FieldTypes.LongInt,
            "KmenoveCislo",
            Alias = "Kmenové parcelní číslo")]
        [XmlElement(ElementName = "KmenoveCislo", Namespace = "urn:cz:isvs:ruian:schemas:ParcelaIntTypy:v1")]
        public int? KmenoveCislo { get; set; }

        /// <summary>
        /// Poddělení čísla parcely
        /// </summary>
        [FieldInfo(new[] { "Parcela", "ParcelaDefinicniBod" },
            FieldTypes.ShortInt,
            "PoddeleniCisla",
            Alias = "Poddělení čísla parcely")]
        [XmlElement(ElementName = "PododdeleniCisla", Namespace = "urn:cz:isvs:ruian:schemas:ParcelaIntTypy:v1")]
        public short? PoddeleniCisla { get; set; }

        /// <summary>
        /// Výměra parcely
        /// </summary>
        [FieldInfo(new[] { "Parcela", "ParcelaDefinicniBod" },
            FieldTypes.Double,
            "VymeraParcely",
            Alias = "Výměra parcely")]
        [XmlElement(ElementName = "VymeraParcely",
            Namespace = "urn:cz:isvs:ruian:schemas:ParcelaIntTypy:v1")]
        public long? VymeraParcely { get; set; }

        /// <summary>
        /// Způsob využití pozemku
        /// </summary>
        [FieldInfo(new[] { "Parcela", "ParcelaDefinicniBod" },
            FieldTypes.ShortInt,
            "ZpusobyVyuzitiPozemku",
            Alias = "Způsob využití pozemku",
            DomainName = "SC_ZP_VYUZITI_POZ")]
        [XmlElement(ElementName = "ZpusobyVyuzitiPozemku",
            Namespace = "urn:cz:isvs:ruian:schemas:ParcelaIntTypy:v1")]
        public int? ZpusobyVyuzitiPozemku { get; set; }

        /// <summary>
        /// Rozlišení druhu číslování parcely
        /// </summary>
        [FieldInfo(new[] { "Parcela", "ParcelaDefinicniBod" },
            FieldTypes.ShortInt, 
            "DruhCislovaniKod", 
            Alias = "Rozlišení druhu číslování parcely",
            DomainName = "CS_DRUH_CISLOVANI_PARCEL")]
        [XmlElement(ElementName = "DruhCislovaniKod", Namespace = "urn:cz:isvs:ruian:schemas:ParcelaIntTypy:v1")]
        public int? DruhCislovaniKod { get; set; }

        /// <summary>
        /// Kód druhu pozemku
        /// </summary>
        [FieldInfo(new[] { "Parcela", "ParcelaDefinicniBod" },
            FieldTypes.ShortInt, 
            "DruhPozemkuKod", 
            Alias = "Kód druhu pozemku",
            DomainName = "SC_D_POZEMKU")]
        [XmlElement(ElementName = "DruhPozemkuKod", Namespace = "urn:cz:isvs:ruian:schemas:ParcelaIntTypy:v1")]
        public int? DruhPozemkuKod { get; set; }

        /// <summary>
        /// Jednoznačný identifikátor katastrálního území, se kterým je daná parcela spojena.
        /// </summary>
        [XmlElement(ElementName = "KatastralniUzemi", Namespace = "urn:cz:isvs:ruian:schemas:ParcelaIntTypy:v1")]
        public PaiKatastralniUzemi PaiKatastralniUzemi { get; set; }
        /// <summary>
        /// Flattens the nested KatastralniUzemi/Kod element into a LongInt field for both datasets.
        /// The field is declared as a ForeignKey to KatastralniUzemiFeature.
        /// </summary>
        [ForeignKey(typeof(KatastralniUzemiFeature))]
        [FieldInfo(new[] { "Parcela", "ParcelaDefinicniBod" },
            FieldTypes.LongInt, 
            "KatastralniUzemi", 
            Alias = "Nadřazené katastrální území")]
        [XmlIgnore]
        public int? KatastralniUzemi
        {
            // The null-conditional yields null when the KatastralniUzemi element is missing, and
            // KuiKod is null when its Kod child is missing. In both cases the foreign key comes
            // out empty instead of throwing.
            get { return PaiKatastralniUzemi?.KuiKod; }
        }

        /// <summary>
        /// Začátek platnosti
        /// </summary>
        [FieldInfo(new[] { "Parcela", "ParcelaDefinicniBod" }, FieldTypes.Date, "PlatiOd", Alias = "Začátek platnosti")]
        [XmlElement(ElementName = "PlatiOd", Namespace = "urn:cz:isvs:ruian:schemas:ParcelaIntTypy:v1")]
        public DateTime? PlatiOd { get; set; }

        /// <summary>
        /// Konec platnosti
        /// </summary>
        [FieldInfo(new[] { "Parcela", "ParcelaDefinicniBod" }, FieldTypes.Date, "PlatiDo", Alias = "Konec platnosti")]
        [XmlElement(ElementName = "PlatiDo", Namespace = "urn:cz:isvs:ruian:schemas:ParcelaIntTypy:v1")]
        public DateTime? PlatiDo { get; set; }

        /// <summary>
        /// ID transakce v RÚIAN
        /// </summary>
        [FieldInfo(new[] { "Parcela", "ParcelaDefinicniBod" }, 
            FieldTypes.Double, 
            "IdTransakce", 
            Alias = "ID transakce v RÚIAN")]
        [XmlElement(ElementName = "IdTransakce", Namespace = "urn:cz:isvs:ruian:schemas:ParcelaIntTypy:v1")]
        public long? IdTransakce { get; set; }

        /// <summary>
        /// ID řízení v ISKN
        /// </summary>
        [FieldInfo(new[] { "Parcela", "ParcelaDefinicniBod" }, FieldTypes.Double, "RizeniId", Alias = "ID řízení v ISKN")]
        [XmlElement(ElementName = "RizeniId", Namespace = "urn:cz:isvs:ruian:schemas:ParcelaIntTypy:v1")]
        public long? RizeniId { get; set; }

        /// <summary>
        /// Číslo parcely
        /// </summary>
        [XmlIgnore]
        [FieldInfo(new[] { "Parcela", "ParcelaDefinicniBod" },
            FieldTypes.String,
            "CisloParcely",
            Alias = "Číslo parcely",
            Length = 10)]
        public string CisloParcely
        {
            // Builds the displayed parcel number from the two deserialized parts, the main number
            // and its optional subdivision. Nothing is stored; the text is rebuilt on every read.
            get
            {
                // The slash form appears only when a subdivision was read. For example,
                // KmenoveCislo 125 with PoddeleniCisla 3 gives "125/3", and 125 alone gives "125".
                // A null KmenoveCislo interpolates as an empty string, which gives "" or "/3".
                if (PoddeleniCisla.HasValue)
                    return $"{KmenoveCislo}/{PoddeleniCisla}";
                else
                    return $"{KmenoveCislo}";
            }
        }
        /// <summary>
        /// Název katastrálního území a čislo parcely
        /// </summary>
        [XmlIgnore]
        [FieldInfo(new[] { "ParcelaDefinicniBod" },
            FieldTypes.String,
            "KatastralniUzemiCisloParcely",
            Alias = "Název katastrálního území a čislo parcely",
            Length = 60)]
        public string KatUzCisPar { get; set; }

        /// <summary>
        /// Zdroj geometrie
        /// </summary>
        [XmlIgnore]
        [FieldInfo(new[] { "Parcela" },
            FieldTypes.ShortInt,
            "Zdroj",
            Alias = "Zdroj geometrie",
            DomainName = "ZDROJ_GEOMETRIE")]
        public int? Zdroj
        {
            // Reports which boundary geometry the record carries, as a value in the
            // ZDROJ_GEOMETRIE domain, for the "Parcela" dataset.
            get 
            { 
                // OriginalniHranice is checked first, so a record holding both boundaries reports
                // 1 and not 2.
                if (PaiGeometrie?.HraniceOrig != null)
                { return 1; }
                else
                {
                    // Gives 2 only when the plain boundary is absent and the OMPV multi-surface
                    // wrapper is present. Gives null when neither element was read or the
                    // Geometrie element itself is missing.
                    if (PaiGeometrie?.HraniceOmpv != null)
                    { return 2; }
                    else
                    { return null; }
                }
            }
        }

        /// <summary>
        /// Celá geometrie
        /// </summary>
        [XmlElement(ElementName = "Geometrie", Namespace = "urn:cz:isvs:ruian:schemas:ParcelaIntTypy:v1")]
        public PaiGeometrie PaiGeometrie { get; set; }
        /// <summary>
        /// Definiční bod
        /// </summary>
        [XmlIgnore]
        [FieldInfo(new[] { "ParcelaDefinicniBod" }, FieldTypes.Geometry, "DefinicniBod")]
        public PointType DefinicniBod
        {
            // Supplies the point geometry for the "ParcelaDefinicniBod" dataset from
            // Geometrie/DefinicniBod/Point.
            get 
            {
                // Guards against a missing Geometrie element or DefinicniBod element. A
                // DefinicniBod with no Point child still returns null.
                if (PaiGeometrie?.DefBod != null) 
                    return PaiGeometrie.DefBod.Point;
                else
                    return null;
            }
        }
        /// <summary>
        /// Originální hranice
        /// </summary>
        [XmlIgnore]
        [FieldInfo(new[] { "Parcela" }, FieldTypes.Geometry, "OriginalniHranice")]
        public PolygonType OriginalniHranice
        {
            // Returns the polygon held by the SurfacePropertyType that was read from
            // OriginalniHranice, for the "Parcela" dataset.
            get 
            {
                // A missing Geometrie element, or a nil OriginalniHranice (IsNullable = true
                // leaves HraniceOrig null), makes this return null. This matches the case where
                // Zdroj is not 1.
                if (PaiGeometrie?.HraniceOrig != null)
                    return PaiGeometrie.HraniceOrig.Item;
                else
                    return null;
            }
        }
        /// <summary>
        /// Originální hranice OMPV
        /// </summary>
        [XmlIgnore]
        [FieldInfo(new[] { "Parcela" }, FieldTypes.Geometry, "OriginalniHraniceOmpv")]
        public MultiSurfaceType OriginalniHraniceOmpv
        {
            // Returns the multi-surface from the OMPV boundary wrapper as a separate geometry
            // field next to OriginalniHranice.
            get 
            {
                // HraniceOmpv is null when the OriginalniHraniceOmpv element is absent or marked
                // nil. The getter then returns null, and Zdroj relies on the same check.
                if (PaiGeometrie?.HraniceOmpv != null)
                    return PaiGeometrie.HraniceOmpv.MultiSurface;
                else
                    return null;
            }
        }

        /// <summary>
        /// Bonitované díly
        /// </summary>
        [XmlArrayItem("BonitovanyDil", Namespace ="urn:cz:isvs:ruian:schemas:CommonTypy:v1")]
        [RelatedFeatures]
        [XmlArray(ElementName="BonitovaneDily", Namespace ="urn:cz:isvs:ruian:schemas:ParcelaIntTypy:v1")]
        public List<BonitovanyDilRelFeature> BonitovaneDily { get; set; }
        /// <summary>
        /// Způsoby ochrany pozemků
        /// </summary>
        [XmlArrayItem("ZpusobOchrany", Namespace = "urn:cz:isvs:ruian:schemas:CommonTypy:v1")]
        [RelatedFeatures]
        [XmlArray(ElementName = "ZpusobyOchranyPozemku", 
            Namespace = "urn:cz:isvs:ruian:schemas:ParcelaIntTypy:v1")]
        public List<ZpusobOchranyPozemkuRelFeature> ZpusobyOchranyPozemku { get; set; }
    }
    /// <summary>
    /// Parcela geometrie
    /// </summary>
    public class PaiGeometrie
    {
        /// <summary>
        /// Definiční bod parcely
        /// </summary>
        [XmlElement(ElementName = "DefinicniBod", Namespace = "urn:cz:isvs:ruian:schemas:ParcelaIntTypy:v1")]
        public PaiDefinicniBod DefBod { get; set; }

        /// <summary>
        /// Originální hranice parcely
        /// </summary>
        [XmlElement(ElementName = "OriginalniHranice", Namespace = "urn:cz:isvs:ruian:schemas:ParcelaIntTypy:v1",
            IsNullable = true)]
        public SurfacePropertyType HraniceOrig { get; set; }

        /// <summary>
        /// Originální hranice parcely OMPV
        /// </summary>
        [XmlElement(ElementName = "OriginalniHraniceOmpv",
            Namespace = "urn:cz:isvs:ruian:schemas:ParcelaIntTypy:v1", IsNullable = true)]
        public PaiOriginalniHraniceOmpv HraniceOmpv { get; set; }
    }
    /// <summary>
    /// Definiční bod parcely
    /// </summary>
    public class PaiDefinicniBod
    {
        /// <summary>
        /// Maps the Point element in the GML 3.2 namespace onto PointType. DefinicniBod reads this
        /// property, and it stays null when the element is absent.
        /// </summary>
        [XmlElement(ElementName = "Point", Namespace = "http://www.opengis.net/gml/3.2")]
        public PointType Point { get; set; }
    }
    /// <summary>
    /// Originální hranice parcely OMPV
    /// </summary>
    public class PaiOriginalniHraniceOmpv
    {
        /// <summary>
        /// Geometrie polygonu
        /// </summary>
        [XmlElement(ElementName = "MultiSurface", Namespace = "http://www.opengis.net/gml/3.2")]
        public MultiSurfaceType MultiSurface { get; set; }
    }
    /// <summary>
    /// Jednoznačný identifikátor katastrálního území, se kterým je daná parcela spojena.
    /// </summary>
    public class PaiKatastralniUzemi
    {
        /// <summary>
        /// Kód katastrálního území
        /// </summary>
        [XmlElement(ElementName = "Kod", Namespace = "urn:cz:isvs:ruian:schemas:KatUzIntTypy:v1")]
        public int? KuiKod { get; set; }
    }
}
