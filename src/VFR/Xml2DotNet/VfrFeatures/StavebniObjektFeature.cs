/*
 * Maps a building-object element of the exchange-format XML onto a flat feature record.
 * XmlSerializer fills the Soi-prefixed properties and the plain scalars from elements in the
 * building-object namespace. XmlIgnore getters then flatten those nested helper objects into the
 * columns that the FieldInfo attributes declare. The class declares two output datasets, a
 * multi-surface one and a point one. Most attributes are tagged for both, while Zdroj and the two
 * boundary geometries go only to the surface class and DefinicniBod only to the point class. Every
 * derived getter reads the deserialized state on each call, and DetailniTEA and ZpusobyOchrany
 * carry child records matching the two RelatedDataset names on the class.
 */
using RALRARIX.VFR.GdbFeature;
using RALRARIX.VFR.GdbFeature.Attributes;
using RALRARIX.VFR.GdbFeature.Consts;
using RALRARIX.VFR.Xml2DotNet.Gml;
using RALRARIX.VFR.Xml2DotNet.VfrFeatures.VfrRelatedFeatures;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace RALRARIX.VFR.Xml2DotNet.VfrFeatures
{
    /// <summary>
    /// The FeatureName, OutDataset and RelatedDataset attributes declare the feature's names, its
    /// two output datasets with their geometry types and display aliases, and the two related
    /// datasets; XmlRoot binds the class to the root element in the exchange-format namespace.
    /// </summary>
    [FeatureName("StavebniObjekt", "SO")
    , OutDataset("StavebniObjekt", typeof(MultiSurfaceType), DatasetAliasName = "Stavební objekt")
    , OutDataset("StavebniObjektDefinicniBod", typeof(PointType), DatasetAliasName = "Definiční bod stavebního objektu")
    , RelatedDataset("DetailniTEA")
    , RelatedDataset("ZpusobyOchrany")]
    [XmlRoot(ElementName = "StavebniObjekt", Namespace = VfrConst.NsVymennyFormat)]
    public class StavebniObjektFeature : BaseFeature
    {
        /// <summary>
        /// Kod is the primary key and is non-nullable, so a record whose Kod element is missing
        /// deserializes with 0 rather than failing.
        /// </summary>
        [
        PrimaryKey
        , FieldInfo(new[] { GdbFeatureClassConst.StavebniObjekt, GdbFeatureClassConst.StavebniObjektDefinicniBod },
        GdbFieldType.LongInt, "Kod", Alias = "Kód stavebního objektu")]
        [XmlElement(ElementName = "Kod", Namespace = VfrConst.NsStavObjInt)]
        public long Kod { get; set; }

        //nespravny
        [XmlElement(ElementName = "Nespravny", Namespace = VfrConst.NsStavObjInt)]
        public bool? SoiNespravny { get; set; }


        /// <summary>
        /// Nespravny is read-only and is computed from SoiNespravny, turning the tri-state flag
        /// into a string column.
        /// </summary>
        [
        FieldInfo(new[] { GdbFeatureClassConst.StavebniObjekt, GdbFeatureClassConst.StavebniObjektDefinicniBod },
        GdbFieldType.String, "Nespravny", Alias = "Příznak nesprávnosti")]
        [XmlIgnore]
        public string Nespravny
        {
            get
            {
                // An absent Nespravny element leaves SoiNespravny null, which surfaces as a null
                // column value rather than "0", so missing and false stay distinguishable.
                if (!SoiNespravny.HasValue) { return null; }

                // true becomes "1" and false becomes "0".
                return SoiNespravny.Value ? "1" : "0";
            }
        }

        //cislaDomovni
        [XmlArray(ElementName = "CislaDomovni", Namespace = VfrConst.NsStavObjInt)]
        [XmlArrayItem("CisloDomovni", Namespace = VfrConst.NsCommon)]
        public List<string> SoiCislaDomovni { get; set; }

        /// <summary>
        /// The house numbers arrive as separate CisloDomovni items in the common namespace and are
        /// flattened into one string column declared with length 500.
        /// </summary>
        [
        FieldInfo(new[] { GdbFeatureClassConst.StavebniObjekt, GdbFeatureClassConst.StavebniObjektDefinicniBod },
        GdbFieldType.String, "CislaDomovni", Length = 500, Alias =  "Seznam čísel domovních")]
        [XmlIgnore]
        public string CislaDomovni
        {
            get
            {
                // A missing CislaDomovni wrapper leaves the list null; an empty wrapper yields an
                // empty list, which also ends as an empty string through the join.
                if (SoiCislaDomovni != null)
                {
                    // Items are joined in document order with a comma and a space, so the items
                    // "12" and "14a" give "12, 14a".
                    return string.Join(", ", SoiCislaDomovni.ToArray());
                }

                // Unlike Nespravny, a missing list returns an empty string, not null.
                return string.Empty;
            }
        }

        //identifikacniParcela id

        //pokud element je definovaný, musí být i podelement definován
        [XmlElement(ElementName = "IdentifikacniParcela", Namespace = VfrConst.NsStavObjInt)]
        public SoiIdentifikacniParcela SoiIdentifikacniParcela { get; set; }

        /// <summary>
        /// Exposes the parcel id from the nested IdentifikacniParcela element as a foreign key to
        /// ParcelaFeature; the field is declared Double while the value is a long, as with
        /// IdTransakce and the other 64-bit ids below.
        /// </summary>
        [FieldInfo(new[] { GdbFeatureClassConst.StavebniObjekt, GdbFeatureClassConst.StavebniObjektDefinicniBod },
            GdbFieldType.Double, "IdentifikacniParcela", Alias = "Identifikační parcela")]
        [XmlIgnore]
        [ForeignKey(typeof(ParcelaFeature))]
        public long? IdentifikacniParcela
        {
            get
            {
                // The result is null when the IdentifikacniParcela element is absent; if the
                // element is present but its Id child is missing, PaiId is null and so is the
                // result.
                if (this.SoiIdentifikacniParcela != null)
                {
                    return this.SoiIdentifikacniParcela.PaiId;
                }

                return null;
            }
        }

        //typStavebnihoObjektuKod
        [FieldInfo(new[] { GdbFeatureClassConst.StavebniObjekt, GdbFeatureClassConst.StavebniObjektDefinicniBod },
        GdbFieldType.ShortInt, "TypStavebnihoObjektuKod", Alias = "Typ stavebního objektu", DomainName = "CS_TYP_STAVEBNIHO_OBJEKTU")]
        [XmlElement(ElementName = "TypStavebnihoObjektuKod", Namespace = VfrConst.NsStavObjInt)]
        public int? TypStavebnihoObjektuKod { get; set; }

        //zpusobVyuzitiKod
        [FieldInfo(new[] { GdbFeatureClassConst.StavebniObjekt, GdbFeatureClassConst.StavebniObjektDefinicniBod },
        GdbFieldType.ShortInt, "ZpusobVyuzitiKod", Alias = "Způsob využití", DomainName = "CEM_ZPUSOB_VYUZITI_OBJEKTU")]
        [XmlElement(ElementName = "ZpusobVyuzitiKod", Namespace = VfrConst.NsStavObjInt)]
        public int? ZpusobVyuzitiKod { get; set; }

        //castObce id
        //pokud element je definovaný, musí být i podelement definován
        [XmlElement(ElementName = "CastObce", Namespace = VfrConst.NsStavObjInt)]
        public SoiCastObce SoiCastObce { get; set; }

        //castObce
        [FieldInfo(new[] { GdbFeatureClassConst.StavebniObjekt, GdbFeatureClassConst.StavebniObjektDefinicniBod },
            GdbFieldType.LongInt, "CastObce", Alias = "Nadřazená část obce")]
        [ForeignKey(typeof(CastObceFeature))]
        [XmlIgnore]
        public int? CastObce
        {
            // Follows the IdentifikacniParcela pattern: it returns the code of the parent CastObce
            // element, or null when the wrapper or its Kod child is missing; the field is declared
            // LongInt while the value is an int.
            get
            {
                if (this.SoiCastObce != null)
                {
                    return this.SoiCastObce.CoiKod;
                }

                return null;
            }
        }

        //momc id
        //pokud element je definovaný, musí být i podelement definován
        [XmlElement(ElementName = "Momc", Namespace = VfrConst.NsStavObjInt)]
        public SoiMomc SoiMomc { get; set; }

        //momc
        [FieldInfo(new[] { GdbFeatureClassConst.StavebniObjekt, GdbFeatureClassConst.StavebniObjektDefinicniBod },
            GdbFieldType.LongInt, "Momc", Alias = "Nadřazený MOMC")]
        [ForeignKey(typeof(MomcFeature))]
        [XmlIgnore]
        public int? Momc
        {
            // Reads the code of the parent MOMC element the same way, giving null on a missing
            // wrapper or a missing Kod child.
            get
            {
                if (this.SoiMomc != null)
                {
                    return this.SoiMomc.MciKod;
                }

                return null;
            }
        }

        //datum od
        [FieldInfo(new[] { GdbFeatureClassConst.StavebniObjekt, GdbFeatureClassConst.StavebniObjektDefinicniBod },
        GdbFieldType.Date, "PlatiOd", Alias = "Začátek platnosti")]
        [XmlElement(ElementName = "PlatiOd", Namespace = VfrConst.NsStavObjInt)]
        public DateTime? PlatiOd { get; set; }

        //datum do
        [FieldInfo(new[] { GdbFeatureClassConst.StavebniObjekt, GdbFeatureClassConst.StavebniObjektDefinicniBod },
        GdbFieldType.Date, "PlatiDo", Alias = "Konec platnosti")]
        [XmlElement(ElementName = "PlatiDo", Namespace = VfrConst.NsStavObjInt)]
        public DateTime? PlatiDo { get; set; }

        // idTransakce
        [FieldInfo(new[] { GdbFeatureClassConst.StavebniObjekt, GdbFeatureClassConst.StavebniObjektDefinicniBod },
        GdbFieldType.Double, "IdTransakce", Alias = "ID transakce v RÚIAN")]
        [XmlElement(ElementName = "IdTransakce", Namespace = VfrConst.NsStavObjInt)]
        public long? IdTransakce { get; set; }

        // globalniIdNavrhuZmeny
        [FieldInfo(new[] { GdbFeatureClassConst.StavebniObjekt, GdbFeatureClassConst.StavebniObjektDefinicniBod },
        GdbFieldType.Double, "GlobalniIdNavrhuZmeny", Alias = "ID návrhu změny v ISÚI")]
        [XmlElement(ElementName = "GlobalniIdNavrhuZmeny", Namespace = VfrConst.NsStavObjInt)]
        public long? GlobalniIdNavrhuZmeny { get; set; }

        // isknBudovaId
        [FieldInfo(new[] { GdbFeatureClassConst.StavebniObjekt, GdbFeatureClassConst.StavebniObjektDefinicniBod },
        GdbFieldType.Double, "IsknBudovaId", Alias = "ID budovy v ISKN")]
        [XmlElement(ElementName = "IsknBudovaId", Namespace = VfrConst.NsStavObjInt)]
        public long? IsknBudovaId { get; set; }

        // dokonceni
        [FieldInfo(new[] { GdbFeatureClassConst.StavebniObjekt, GdbFeatureClassConst.StavebniObjektDefinicniBod },
        GdbFieldType.Date, "Dokonceni", Alias = "Datum dokončení stavebního objektu")]
        [XmlElement(ElementName = "Dokonceni", Namespace = VfrConst.NsStavObjInt)]
        public DateTime? Dokonceni { get; set; }

        // druhKonstrukceKod
        [FieldInfo(new[] { GdbFeatureClassConst.StavebniObjektDefinicniBod, GdbFeatureClassConst.StavebniObjekt },
        GdbFieldType.ShortInt, "DruhKonstrukceKod", Alias = "Druh svislé nosné konstrukce", DomainName = "CE_DRUH_KONSTRUKCE")]
        [XmlElement(ElementName = "DruhKonstrukceKod", Namespace = VfrConst.NsStavObjInt)]
        public int? DruhKonstrukceKod { get; set; }

        // obestavenyProstor
        [FieldInfo(new[] { GdbFeatureClassConst.StavebniObjektDefinicniBod, GdbFeatureClassConst.StavebniObjekt },
        GdbFieldType.LongInt, "ObestavenyProstor", Alias = "Obestavěný prostor v m3")]
        [XmlElement(ElementName = "ObestavenyProstor", Namespace = VfrConst.NsStavObjInt)]
        public long? ObestavenyProstor { get; set; }

        //pocetBytu
        [FieldInfo(new[] { GdbFeatureClassConst.StavebniObjektDefinicniBod, GdbFeatureClassConst.StavebniObjekt },
        GdbFieldType.ShortInt, "PocetBytu", Alias = "Počet bytů u stavebního objektu s byty")]
        [XmlElement(ElementName = "PocetBytu", Namespace = VfrConst.NsStavObjInt)]
        public int? PocetBytu { get; set; }

        //pocetPodlazi
        [FieldInfo(new[] { GdbFeatureClassConst.StavebniObjektDefinicniBod, GdbFeatureClassConst.StavebniObjekt },
        GdbFieldType.ShortInt, "PocetPodlazi", Alias = "Počet nadzemních a podzemních podlaží")]
        [XmlElement(ElementName = "PocetPodlazi", Namespace = VfrConst.NsStavObjInt)]
        public int? PocetPodlazi { get; set; }

        //podlahovaPlocha
        [FieldInfo(new[] { GdbFeatureClassConst.StavebniObjektDefinicniBod, GdbFeatureClassConst.StavebniObjekt },
        GdbFieldType.LongInt, "PodlahovaPlocha", Alias = "Podlahová plocha v m2")]
        [XmlElement(ElementName = "PodlahovaPlocha", Namespace = VfrConst.NsStavObjInt)]
        public long? PodlahovaPlocha { get; set; }

        //pripojeniKanalizaceKod
        [FieldInfo(new[] { GdbFeatureClassConst.StavebniObjektDefinicniBod, GdbFeatureClassConst.StavebniObjekt },
        GdbFieldType.ShortInt, "PripojeniKanalizaceKod", Alias = "Připojení na kanalizační síť", DomainName = "CE_PRIPOJENI_KANAL")]
        [XmlElement(ElementName = "PripojeniKanalizaceKod", Namespace = VfrConst.NsStavObjInt)]
        public int? PripojeniKanalizaceKod { get; set; }

        //pripojeniPlynKod
        [FieldInfo(new[] { GdbFeatureClassConst.StavebniObjektDefinicniBod, GdbFeatureClassConst.StavebniObjekt },
        GdbFieldType.ShortInt, "PripojeniPlynKod", Alias = "Připojení na rozvod plynu", DomainName = "CE_PRIPOJENI_PLYNU")]
        [XmlElement(ElementName = "PripojeniPlynKod", Namespace = VfrConst.NsStavObjInt)]
        public int? PripojeniPlynKod { get; set; }

        //pripojeniVodovodKod
        [FieldInfo(new[] { GdbFeatureClassConst.StavebniObjektDefinicniBod, GdbFeatureClassConst.StavebniObjekt },
        GdbFieldType.ShortInt, "PripojeniVodovodKod", Alias = "Připojení na vodovod", DomainName = "CE_PRIPOJENI_VODY")]
        [XmlElement(ElementName = "PripojeniVodovodKod", Namespace = VfrConst.NsStavObjInt)]
        public int? PripojeniVodovodKod { get; set; }

        //vybaveniVytahemKod
        [FieldInfo(new[] { GdbFeatureClassConst.StavebniObjektDefinicniBod, GdbFeatureClassConst.StavebniObjekt },
        GdbFieldType.ShortInt, "VybaveniVytahemKod", Alias = "Vybavení výtahem", DomainName = "CE_VYBAVENI_VYTAHEM")]
        [XmlElement(ElementName = "VybaveniVytahemKod", Namespace = VfrConst.NsStavObjInt)]
        public int? VybaveniVytahemKod { get; set; }

        //zastavenaPlocha
        [FieldInfo(new[] { GdbFeatureClassConst.StavebniObjektDefinicniBod, GdbFeatureClassConst.StavebniObjekt },
        GdbFieldType.LongInt, "ZastavenaPlocha", Alias = "Zastavěná plocha v m2")]
        [XmlElement(ElementName = "ZastavenaPlocha", Namespace = VfrConst.NsStavObjInt)]
        public long? ZastavenaPlocha { get; set; }

        //zpusobVytapeniKod
        [FieldInfo(new[] { GdbFeatureClassConst.StavebniObjektDefinicniBod, GdbFeatureClassConst.StavebniObjekt },
        GdbFieldType.ShortInt, "ZpusobVytapeniKod", Alias = "Způsob vytápění", DomainName = "CE_ZPUSOB_VYTAPENI")]
        [XmlElement(ElementName = "ZpusobVytapeniKod", Namespace = VfrConst.NsStavObjInt)]
        public int? ZpusobVytapeniKod { get; set; }

        // detailniTEA List

        [XmlArray(ElementName = "DetailniTEA", Namespace = VfrConst.NsStavObjInt)]
        [XmlArrayItem("DetailniTEA", Namespace = VfrConst.NsStavObjInt)]
        [RelatedFeatures]
        public List<DetailniTEARelFeature> DetailniTEA { get; set; }


        //zpusobOchrany List
        [XmlArray(ElementName = "ZpusobyOchrany", Namespace = VfrConst.NsStavObjInt)]
        [XmlArrayItem("ZpusobOchrany", Namespace = VfrConst.NsCommon)]
        [RelatedFeatures]
        public List<ZpusobOchranyRelFeature> ZpusobyOchrany { get; set; }

        //zdroj geometrie
        [FieldInfo(new[] { GdbFeatureClassConst.StavebniObjekt },
        GdbFieldType.ShortInt, "Zdroj", Alias = "Zdroj geometrie", DomainName = "ZDROJ_GEOMETRIE")]
        [XmlIgnore]
        public int Zdroj
        {
            // Chooses the geometry source code in a fixed priority: 1 when the original boundary
            // holds a MultiSurface, else 2 when the Ompv boundary does, else 0. If both boundaries
            // are present 1 wins, and with no Geometrie element at all the result is 0, never
            // null.
            get
            {
                // The check reaches down to MultiSurface because an OriginalniHranice element can
                // be nil or empty, which leaves HraniceOrig or its MultiSurface null; such a
                // boundary does not count as a source.
                if (this.SoiGeometrie != null && this.SoiGeometrie.HraniceOrig != null && this.SoiGeometrie.HraniceOrig.MultiSurface != null)
                {
                    return 1;
                }

                if (this.SoiGeometrie != null && this.SoiGeometrie.HraniceOmpv != null && this.SoiGeometrie.HraniceOmpv.MultiSurface != null)
                {
                    return 2;
                }

                return 0;
            }
        }

        //geometrie
        [XmlElement(ElementName = "Geometrie", Namespace = VfrConst.NsStavObjInt)]
        public SoiGeometrie SoiGeometrie { get; set; }

        // definicniBod

        [FieldInfo(new[] { GdbFeatureClassConst.StavebniObjektDefinicniBod },
            GdbFieldType.Geometry, "DefinicniBod")]
        [XmlIgnore]
        public PointType DefinicniBod
        {
            // Returns the GML point of the definition point, or null when Geometrie or
            // DefinicniBod is missing; a DefinicniBod without a Point child also gives null.
            get
            {
                if (this.SoiGeometrie != null && this.SoiGeometrie.DefBod != null)
                {
                    return this.SoiGeometrie.DefBod.Point;
                }

                return null;
            }
        }

        // hranice objektu
        [FieldInfo(new[] { GdbFeatureClassConst.StavebniObjekt },
            GdbFieldType.Geometry, "OriginalniHranice")]
        [XmlIgnore]
        public MultiSurfaceType OriginalniHranice
        {
            // Returns the original boundary's MultiSurface, or null when Geometrie or the boundary
            // element is missing or nil; unlike Zdroj it does not fall back to the Ompv boundary,
            // which has its own field below.
            get
            {
                if (this.SoiGeometrie != null && this.SoiGeometrie.HraniceOrig != null)
                {
                    return this.SoiGeometrie.HraniceOrig.MultiSurface;
                }

                return null;
            }
        }

        /// <summary>
        /// Originální hranice
        /// </summary>
        [FieldInfo(new[] { GdbFeatureClassConst.StavebniObjekt },
            GdbFieldType.Geometry, "OriginalniHraniceOmpv")]
        [XmlIgnore]
        public MultiSurfaceType OriginalniHraniceOmpv
        {
            // Works like OriginalniHranice but for the Ompv boundary; both fields can be filled at
            // once when both elements are present.
            get
            {
                if (this.SoiGeometrie != null && this.SoiGeometrie.HraniceOmpv != null)
                {
                    return this.SoiGeometrie.HraniceOmpv.MultiSurface;
                }

                return null;
            }
        }
    }

    /// <summary>
    /// Holds only the code of the parent CastObce. Its Kod element lives in the CastObce namespace,
    /// not the building-object namespace of the wrapper, so a Kod in the wrong namespace is skipped
    /// and CoiKod stays null.
    /// </summary>
    public class SoiCastObce
    {
        //cast obce kod
        [XmlElement(ElementName = "Kod", Namespace = VfrConst.NsCastObceInt)]
        public int? CoiKod { get; set; }
    }

    /// <summary>
    /// Holds only the parcel id, which is read from the parcel namespace.
    /// </summary>
    public class SoiIdentifikacniParcela
    {
        [XmlElement(ElementName = "Id", Namespace = VfrConst.NsParcelInt)]
        public long? PaiId { get; set; }
    }

    /// <summary>
    /// Holds only the MOMC code, read from the MOMC namespace; a missing code leaves MciKod null.
    /// </summary>
    public class SoiMomc
    {
        //Mestske obvody pra hlavniho mesta prahy kod
        [XmlElement(ElementName = "Kod", Namespace = VfrConst.NsMomcInt)]
        public int? MciKod { get; set; }
    }

    /// <summary>
    /// Groups the definition point and the two boundary variants; any of them may be absent, which
    /// the getters on StavebniObjektFeature check one level at a time.
    /// </summary>
    public class SoiGeometrie
    {
        [XmlElement(ElementName = "DefinicniBod", Namespace = VfrConst.NsStavObjInt)]
        public SoiDefinicniBod DefBod { get; set; }

        /// <summary>
        /// IsNullable lets the element carry xsi:nil, which XmlSerializer maps to a null
        /// HraniceOrig.
        /// </summary>
        [XmlElement(ElementName = "OriginalniHranice", Namespace = VfrConst.NsStavObjInt, IsNullable = true)]
        public SoiOriginalniHranice HraniceOrig { get; set; }

        /// <summary>
        /// The Ompv boundary uses the same nil handling.
        /// </summary>
        [XmlElement(ElementName = "OriginalniHraniceOmpv", Namespace = VfrConst.NsStavObjInt, IsNullable = true)]
        public SoiOriginalniHraniceOmpv HraniceOmpv { get; set; }
    }

    public class SoiDefinicniBod
    {
        /// <summary>
        /// The Point and MultiSurface children are read from the GML namespace into the shared Gml
        /// types.
        /// </summary>
        [XmlElement(ElementName = "Point", Namespace = VfrConst.NsGml)]
        public PointType Point { get; set; }
    }

    public class SoiOriginalniHranice
    {
        [XmlElement(ElementName = "MultiSurface", Namespace = VfrConst.NsGml)]
        public MultiSurfaceType MultiSurface { get; set; }
    }

    /// <summary>
    /// Has the same shape as SoiOriginalniHranice but is a separate type bound to the
    /// OriginalniHraniceOmpv element.
    /// </summary>
    public class SoiOriginalniHraniceOmpv
    {
        [XmlElement(ElementName = "MultiSurface", Namespace = VfrConst.NsGml)]
        public MultiSurfaceType MultiSurface { get; set; }
    }
}
