/*
 * Deserializes a Parcela element and splits its values across two output datasets: Parcela, with
 * the boundary geometry, and ParcelaDefinicniBod, with the definition point. The string arrays in
 * the FieldInfo attributes say which dataset each column belongs to. Boundary columns and Zdroj go
 * only to Parcela, while DefinicniBod and KatUzCisPar go only to ParcelaDefinicniBod. PaiGeometrie
 * gathers the point and two alternative boundaries, and the XmlIgnore getters pick those out, with
 * Zdroj noting which boundary was present. BonitovaneDily and ZpusobyOchranyPozemku hold nested
 * child records in the common-types namespace. They are marked RelatedFeatures, matching the
 * class's RelatedDataset attributes.
 */
namespace RALRARIX.VFR.Xml2DotNet.VfrFeatures
{
    using RALRARIX.VFR.Abstraction;
    using RALRARIX.VFR.GdbFeature;
    using RALRARIX.VFR.GdbFeature.Attributes;
    using RALRARIX.VFR.Xml2DotNet.Ad;
    using RALRARIX.VFR.Xml2DotNet.Gml;
    using RALRARIX.VFR.Xml2DotNet.VfrFeatures.VfrRelatedFeatures;
    using System;
    using System.Collections.Generic;
    using System.Xml.Serialization;

    /// <summary>
    /// Parcela.
    /// </summary>
    [FeatureName("Parcela", "PA")]
    [OutDataset("Parcela", typeof(MultiSurfaceType), DatasetAliasName = "Parcely KN")]
    [OutDataset("ParcelaDefinicniBod", typeof(PointType), DatasetAliasName = "Definiční bod parcely")]
    [RelatedDataset("BonitovaneDily")]
    [RelatedDataset("ZpusobyOchranyPozemku")]
    [XmlRoot(ElementName = "Parcela", Namespace = MainNamespaces.vfr)]
    public class ParcelaFeature : BaseFeature
    {
        /// <summary>
        /// Jednoznačný identifikátor prvku
        /// </summary>
        [PrimaryKey]
        [FieldInfo(new string[] { "Parcela", "ParcelaDefinicniBod" }, "Double", "Id", Alias = "Jednoznačný identifikátor parcely")]
        [XmlElement(ElementName = "Id", Namespace = PaiParcelaTyp.ns)]
        public long Id { get; set; }

        /// <summary>
        /// Nespravny
        /// </summary>
        [XmlElement(ElementName = "Nespravny", Namespace = PaiParcelaTyp.ns )]
        public bool? PaiNespravny { get; set; }

        /// <summary>
        /// Příznak nesprávnosti objektu v ISÚI
        /// </summary>
        [FieldInfo(new string[] { "Parcela", "ParcelaDefinicniBod" }, "String", "Nespravny", Alias = "Příznak nesprávnosti", Length = 1)]
        [XmlIgnore]
        public string Nespravny
        {
            // Computed from PaiNespravny on each read and written to both datasets.
            get
            {
                // A missing Nespravny element leaves PaiNespravny null, and null is returned
                // rather than a default of "0".
                if (!this.PaiNespravny.HasValue)
                {
                    return null;
                }
                else
                {
                    // true gives "1" and false gives "0", one character as the column length
                    // requires.
                    return this.PaiNespravny.Value ? "1" : "0";
                }
            }
        }

        /// <summary>
        /// KmenoveCislo
        /// </summary>
        [FieldInfo(new string[] { "Parcela", "ParcelaDefinicniBod" }, "LongInt", "KmenoveCislo", Alias = "Kmenové parcelní číslo")]
        [XmlElement(ElementName = "KmenoveCislo", Namespace = PaiParcelaTyp.ns )]
        public int? KmenoveCislo { get; set; }

        /// <summary>
        /// PoddeleniCisla
        /// </summary>
        [FieldInfo(new string[] { "Parcela", "ParcelaDefinicniBod" }, "ShortInt", "PoddeleniCisla", Alias = "Poddělení čísla parcely")]
        [XmlElement(ElementName = "PododdeleniCisla", Namespace = PaiParcelaTyp.ns )]
        public short? PoddeleniCisla { get; set; }

        /// <summary>
        /// VymeraParcely
        /// </summary>
        [FieldInfo(new string[] { "Parcela", "ParcelaDefinicniBod" }, "Double", "VymeraParcely", Alias = "Výměra parcely")]
        [XmlElement(ElementName = "VymeraParcely", Namespace = PaiParcelaTyp.ns )]
        public long? VymeraParcely { get; set; }

        /// <summary>
        /// ZpusobyVyuzitiPozemku
        /// </summary>
        [FieldInfo(new string[] { "Parcela", "ParcelaDefinicniBod" }, "ShortInt", "ZpusobyVyuzitiPozemku", Alias = "Způsob využití pozemku", DomainName = "SC_ZP_VYUZITI_POZ")]
        [XmlElement(ElementName = "ZpusobyVyuzitiPozemku", Namespace = PaiParcelaTyp.ns )]
        public int? ZpusobyVyuzitiPozemku { get; set; }

        /// <summary>
        /// DruhCislovaniKod
        /// </summary>
        [FieldInfo(new string[] { "Parcela", "ParcelaDefinicniBod" }, "ShortInt", "DruhCislovaniKod", Alias = "Rozlišení druhu číslování parcely", DomainName = "CS_DRUH_CISLOVANI_PARCEL")]
        [XmlElement(ElementName = "DruhCislovaniKod", Namespace = PaiParcelaTyp.ns )]
        public int? DruhCislovaniKod { get; set; }

        /// <summary>
        /// DruhPozemkuKod
        /// </summary>
        [FieldInfo(new string[] { "Parcela", "ParcelaDefinicniBod" }, "ShortInt", "DruhPozemkuKod", Alias = "Kód druhu pozemku", DomainName = "SC_D_POZEMKU")]
        [XmlElement(ElementName = "DruhPozemkuKod", Namespace = PaiParcelaTyp.ns )]
        public int? DruhPozemkuKod { get; set; }

        /// <summary>
        /// PaiKatastralniUzemi
        /// </summary>
        [XmlElement(ElementName = "KatastralniUzemi", Namespace = PaiParcelaTyp.ns )]
        public PaiKatastralniUzemi PaiKatastralniUzemi { get; set; }

        /// <summary>
        /// KatastralniUzemi
        /// </summary>
        [ForeignKey(typeof(KatastralniUzemiFeature))]
        [FieldInfo(new string[] { "Parcela", "ParcelaDefinicniBod" }, "LongInt", "KatastralniUzemi", Alias = "Nadřazené katastrální území")]
        [XmlIgnore]
        public int? KatastralniUzemi
        {
            // Reduces the nested KatastralniUzemi element to its code, used as the foreign key
            // into KatastralniUzemiFeature.
            get
            {
                // The holder is null when the element is absent, and this check prevents a null
                // dereference.
                if (this.PaiKatastralniUzemi != null)
                {
                    // The Kod is read in the KatUzIntTyp namespace, as declared on
                    // PaiKatastralniUzemi.KuiKod. It stays null if the holder has no Kod child.
                    return this.PaiKatastralniUzemi.KuiKod;
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// PlatiOdParcela
        /// </summary>
        [FieldInfo(new string[] { "Parcela", "ParcelaDefinicniBod" }, "Date", "PlatiOd", Alias = "Začátek platnosti")]
        [XmlElement(ElementName = "PlatiOd", Namespace = PaiParcelaTyp.ns )]
        public DateTime? PlatiOd { get; set; }

        /// <summary>
        /// PlatiDoParcela
        /// </summary>
        [FieldInfo(new string[] { "Parcela", "ParcelaDefinicniBod" }, "Date", "PlatiDo", Alias = "Konec platnosti")]
        [XmlElement(ElementName = "PlatiDo", Namespace = PaiParcelaTyp.ns )]
        public DateTime? PlatiDo { get; set; }

        /// <summary>
        /// IdTransakceParcela
        /// </summary>
        [FieldInfo(new string[] { "Parcela", "ParcelaDefinicniBod" }, "Double", "IdTransakce", Alias = "ID transakce v RÚIAN")]
        [XmlElement(ElementName = "IdTransakce", Namespace = PaiParcelaTyp.ns )]
        public long? IdTransakce { get; set; }

        /// <summary>
        /// RizeniIdParcela
        /// </summary>
        [FieldInfo(new string[] { "Parcela", "ParcelaDefinicniBod" }, "Double", "RizeniId", Alias = "ID řízení v ISKN")]
        [XmlElement(ElementName = "RizeniId", Namespace = PaiParcelaTyp.ns )]
        public long? RizeniId { get; set; }

        /// <summary>
        /// CisloParcely
        /// </summary>
        [FieldInfo(new string[] { "Parcela", "ParcelaDefinicniBod" }, "String", "CisloParcely", Alias = "Číslo parcely", Length = 10)]
        [XmlIgnore]
        public string CisloParcely
        {
            // Builds the parcel number text from the stem number and the optional subdivision. For
            // example, KmenoveCislo 125 with PoddeleniCisla 3 gives "125/3", and with no
            // subdivision it gives "125".
            get
            {
                // Only whether a subdivision is present chooses the format. KmenoveCislo is not
                // checked, so if it is missing the result is "/3", or an empty string when there
                // is no subdivision either.
                if(PoddeleniCisla.HasValue)
                {
                    // String concatenation turns each nullable operand into its decimal text, or
                    // into nothing when it is null, with no padding.
                    return this.KmenoveCislo + "/" + this.PoddeleniCisla;
                }
                else
                {
                    // Nullable<int>.ToString() returns an empty string, not null, when
                    // KmenoveCislo has no value.
                    return this.KmenoveCislo.ToString();
                }
            }
        }

        /// <summary>
        /// KatastralniUzemiCisloParcely
        /// </summary>
        [FieldInfo(new string[] { "ParcelaDefinicniBod" }, "String", "KatastralniUzemiCisloParcely", Alias = "Název katastrálního území a čislo parcely", Length = 60)]
        [XmlIgnore]
        public string KatUzCisPar { get; set; }
        
        /// <summary>
        /// Zdroj geometrie v GDB
        /// </summary>
        [FieldInfo(new string[] { "Parcela" }, "ShortInt", "Zdroj", Alias = "Zdroj geometrie", DomainName = "ZDROJ_GEOMETRIE")]
        [XmlIgnore]
        public int? Zdroj
        {
            // Records which boundary came with the parcel as a value in the ZDROJ_GEOMETRIE
            // domain: 1 when OriginalniHranice is present, 2 when only OriginalniHraniceOmpv is,
            // and null when neither is present or Geometrie is missing.
            get
            {
                // This branch is tested first, so a parcel carrying both boundaries gets 1.
                if((this.PaiGeometrie != null && this.PaiGeometrie.HraniceOrig != null))
                {
                    return 1;
                }
                else if ((this.PaiGeometrie != null && this.PaiGeometrie.HraniceOmpv != null))
                {
                    // Reached only when the original boundary is missing. It matches the case
                    // where OriginalniHraniceOmpv returns a value and OriginalniHranice returns
                    // null.
                    return 2;
                }
                else
                {
                    // No boundary geometry at all, so the column is left null.
                    return null;
                }
            }
        }

        /// <summary>
        /// PaiGeometrie
        /// </summary>
        [XmlElement(ElementName = "Geometrie", Namespace = PaiParcelaTyp.ns)]
        public PaiGeometrie PaiGeometrie { get; set; }

        /// <summary>
        /// DefinicniBod
        /// </summary>
        [FieldInfo(new string[] { "ParcelaDefinicniBod" }, "Geometry", "DefinicniBod")]
        [XmlIgnore]
        public PointType DefinicniBod
        {
            // Supplies the point geometry of the ParcelaDefinicniBod dataset, unwrapped from the
            // gml Point inside Geometrie/DefinicniBod.
            get
            {
                // Either the Geometrie container or its DefinicniBod element can be absent, and
                // both are checked before reading Point.
                if (this.PaiGeometrie != null && this.PaiGeometrie.DefBod != null)
                {
                    // The result is null when DefinicniBod has no Point child.
                    return this.PaiGeometrie.DefBod.Point;
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// OriginalniHranice
        /// </summary>
        [FieldInfo(new string[] { "Parcela" }, "Geometry", "OriginalniHranice")]
        [XmlIgnore]
        public PolygonType OriginalniHranice
        {
            // Returns the original boundary as a polygon taken from the Item of the
            // SurfacePropertyType that holds it. This is a single polygon, unlike the
            // multi-surface used for the Ompv boundary.
            get
            {
                // OriginalniHranice is IsNullable, so an xsi:nil element gives null here just as a
                // missing one does. In that case the getter falls through to null.
                if (this.PaiGeometrie != null && this.PaiGeometrie.HraniceOrig != null)
                {
                    // The value comes from whatever Item the surface property holds after
                    // deserialization.
                    return this.PaiGeometrie.HraniceOrig.Item;
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// OriginalniHraniceOmpv
        /// </summary>
        [FieldInfo(new string[] { "Parcela" }, "Geometry", "OriginalniHraniceOmpv")]
        [XmlIgnore]
        public MultiSurfaceType OriginalniHraniceOmpv
        {
            // Returns the alternative boundary as a gml MultiSurface, taken from the
            // OriginalniHraniceOmpv element.
            get
            {
                // The container and the element are both optional. The element is IsNullable, so
                // xsi:nil also yields null and ends in the null branch.
                if (this.PaiGeometrie != null && this.PaiGeometrie.HraniceOmpv != null)
                {
                    // The result is null when the element exists but holds no MultiSurface.
                    return this.PaiGeometrie.HraniceOmpv.MultiSurface;
                }
                else
                {
                    // Together with OriginalniHranice, at most one of the two boundary columns is
                    // usually set, as the Zdroj value shows. If both elements are present, both
                    // columns are filled.
                    return null;
                }
            }
        }

        /// <summary>
        /// BonitovaneDily
        /// </summary>
        [RelatedFeatures()]
        [XmlArray(ElementName = "BonitovaneDily", Namespace = PaiParcelaTyp.ns)]
        [XmlArrayItem("BonitovanyDil", Namespace = CommonTypy.ns )]
        public List<BonitovanyDilRelFeature> BonitovaneDily { get; set; }

        /// <summary>
        /// ZpusobyOchranyPozemku
        /// </summary>
        [RelatedFeatures()]
        [XmlArray(ElementName = "ZpusobyOchranyPozemku", Namespace = PaiParcelaTyp.ns)]
        [XmlArrayItem("ZpusobOchrany", Namespace = CommonTypy.ns )]
        public List<ZpusobOchranyPozemkuRelFeature> ZpusobyOchranyPozemku { get; set; }
    }

    /// <summary>
    /// PaiGeometrie
    /// </summary>
    public class PaiGeometrie
    {
        /// <summary>
        /// DefBod
        /// </summary>
        [XmlElement(ElementName = "DefinicniBod", Namespace = PaiParcelaTyp.ns)]
        public PaiDefinicniBod DefBod { get; set; }

        /// <summary>
        /// HraniceOrig
        /// </summary>
        [XmlElement(ElementName = "OriginalniHranice", Namespace = PaiParcelaTyp.ns, IsNullable = true)]
        public SurfacePropertyType HraniceOrig { get; set; }

        /// <summary>
        /// HraniceOmpv
        /// </summary>
        [XmlElement(ElementName = "OriginalniHraniceOmpv", Namespace = PaiParcelaTyp.ns, IsNullable = true)]
        public PaiOriginalniHraniceOmpv HraniceOmpv { get; set; }
    }

    /// <summary>
    /// PaiDefinicniBod
    /// </summary>
    public class PaiDefinicniBod
    {
        /// <summary>
        /// Point
        /// </summary>
        [XmlElement(ElementName = "Point", Namespace = MainNamespaces.gml )]
        public PointType Point { get; set; }
    }

    /// <summary>
    /// PaiOriginalniHraniceOmpv
    /// </summary>
    public class PaiOriginalniHraniceOmpv
    {
        /// <summary>
        /// MultiSurface
        /// </summary>
        [XmlElement(ElementName = "MultiSurface", Namespace = MainNamespaces.gml )]
        public MultiSurfaceType MultiSurface { get; set; }
    }

    /// <summary>
    /// PaiKatastralniUzemi
    /// </summary>
    public class PaiKatastralniUzemi
    {
        /// <summary>
        /// KuiKod
        /// </summary>
        [XmlElement(ElementName = "Kod", Namespace = KatUzIntTyp.ns)]
        public int? KuiKod { get; set; }
    }

}
