/*
 * Maps the XML exchange-format elements for a state and for a building object onto classes that
 * XmlSerializer fills. It also exposes read-only, XML-ignored properties that flatten nested
 * elements into plain output fields. Raw members, prefixed Sti or Soi, mirror the nested XML
 * structure as it is read. The derived getters walk those chains and return null, or for the
 * house-number list an empty string, whenever a link is missing. Class attributes name the output
 * datasets with their geometry types. Each FieldInfo pairs a field with the dataset names it
 * belongs to, an output type name and a field name, plus optional alias, length and domain.
 */
using RALRARIX.GdbFeature;
using RALRARIX.GdbFeature.Attributes;
using System;
using System.Collections.Generic;
using System.Linq;

namespace RALRARIX.Xml2DotNet.VfrFeatures
{
    #region STAT
    /// <summary>
    /// State record written to a single output dataset whose geometry is a GML multi-surface. The
    /// root element sits in the VymennyFormatTypy namespace, while every child element below uses
    /// the StatIntTypy namespace, so both URIs must match the incoming XML exactly or the values
    /// stay unset.
    /// </summary>
    [FeatureName("Stat", "ST"), OutDataset("Stat", typeof(Gml.MultiSurfaceType), DatasetAliasName = "Stát")]
    [System.Xml.Serialization.XmlRootAttribute(ElementName = "Stat", Namespace = "urn:cz:isvs:ruian:schemas:VymennyFormatTypy:v1")]
    public class StatFeature : BaseFeature
    {
        /// <summary>
        /// Kod is the only member marked PrimaryKey here and is a non-nullable 64-bit value, so a
        /// missing Kod element leaves it at 0 rather than null.
        /// </summary>
        [PrimaryKey, FieldInfo(new string[] { "Stat" }, "LongInt", "Kod", Alias = "Kód státu")]
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "Kod", Namespace = "urn:cz:isvs:ruian:schemas:StatIntTypy:v1")]
        public Int64 Kod { get; set; }

        [FieldInfo(new string[] { "Stat" }, "String", "Nazev", Alias = "Název státu", Length = 48)]
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "Nazev", Namespace = "urn:cz:isvs:ruian:schemas:StatIntTypy:v1")]
        public string Nazev { get; set; }

        /// <summary>
        /// Raw flag as read from XML; it carries no FieldInfo and reaches the output only through
        /// Nespravny below.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "Nespravny", Namespace = "urn:cz:isvs:ruian:schemas:StatIntTypy:v1")]
        public bool? StiNespravny { get; set; }

        /// <summary>
        /// Output form of the flag, sized to one character to hold the single-digit text produced
        /// by the getter.
        /// </summary>
        [FieldInfo(new string[] { "Stat" }, "String", "Nespravny", Alias = "Příznak nesprávnosti", Length = 1)]
        [System.Xml.Serialization.XmlIgnore]
        public string Nespravny
        {
            get
            {
                // An absent Nespravny element leaves the nullable bool empty, and the output field
                // then gets null instead of "0".
                if (!StiNespravny.HasValue)
                    return null;
                // true becomes "1" and false becomes "0", so a present element always yields
                // exactly one character.
                return StiNespravny.Value ? "1" : "0";
            }
        }

        [FieldInfo(new string[] { "Stat" }, "Date", "PlatiOd", Alias = "Začátek platnosti")]
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "PlatiOd", Namespace = "urn:cz:isvs:ruian:schemas:StatIntTypy:v1")]
        public System.DateTime? PlatiOd { get; set; }

        [FieldInfo(new string[] { "Stat" }, "Date", "PlatiDo", Alias = "Konec platnosti")]
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "PlatiDo", Namespace = "urn:cz:isvs:ruian:schemas:StatIntTypy:v1")]
        public System.DateTime? PlatiDo { get; set; }

        [FieldInfo(new string[] { "Stat" }, "Double", "IdTransakce", Alias = "ID transakce v RÚIAN")]
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "IdTransakce", Namespace = "urn:cz:isvs:ruian:schemas:StatIntTypy:v1")]
        public long? IdTransakce { get; set; }

        [FieldInfo(new string[] { "Stat" }, "Double", "GlobalniIdNavrhuZmeny", Alias = "ID návrhu změny v ISÚI")]
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "GlobalniIdNavrhuZmeny", Namespace = "urn:cz:isvs:ruian:schemas:StatIntTypy:v1")]
        public long? GlobalniIdNavrhuZmeny { get; set; }

        [FieldInfo(new string[] { "Stat" }, "String", "NutsLau", Alias = "Kód územního celku v NUTS/LAU", Length = 6)]
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "NutsLau", Namespace = "urn:cz:isvs:ruian:schemas:StatIntTypy:v1")]
        public string NutsLau { get; set; }

        [FieldInfo(new string[] { "Stat" }, "Date", "DatumVzniku", Alias = "Datum vzniku prvku")]
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "DatumVzniku", Namespace = "urn:cz:isvs:ruian:schemas:StatIntTypy:v1")]
        public System.DateTime? DatumVzniku { get; set; }

        /// <summary>
        /// Holds the nested Geometrie element; it has no FieldInfo, and its boundary is exported
        /// through OriginalniHranice.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "Geometrie", Namespace = "urn:cz:isvs:ruian:schemas:StatIntTypy:v1")]
        public StiGeometrie StiGeometrie { get; set; }

        /// <summary>
        /// Geometry column of the Stat dataset, taken from StiGeometrie, then HraniceOrig, then
        /// MultiSurface.
        /// </summary>
        [FieldInfo(new string[] { "Stat" }, "Geometry", "OriginalniHranice")]
        [System.Xml.Serialization.XmlIgnore]
        public Gml.MultiSurfaceType OriginalniHranice
        {
            get
            {
                // Both intermediate wrappers are checked, so a state without a Geometrie element
                // or without an OriginalniHranice child gets null geometry instead of a
                // NullReferenceException.
                if (StiGeometrie != null && StiGeometrie.HraniceOrig != null)
                    return StiGeometrie.HraniceOrig.MultiSurface;
                return null;
            }
        }
    }

    /// <summary>
    /// Wrapper matching the Geometrie element of a state; it exists only so the serializer can
    /// reach the nested boundary.
    /// </summary>
    public class StiGeometrie
    {
        /// <summary>
        /// With IsNullable set, an element marked xsi:nil is accepted and leaves HraniceOrig null,
        /// which the getter in StatFeature then turns into null geometry.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "OriginalniHranice", Namespace = "urn:cz:isvs:ruian:schemas:StatIntTypy:v1", IsNullable = true)]
        public StiOriginalniHranice HraniceOrig { get; set; }
    }
    /// <summary>
    /// Intermediate level holding the GML 3.2 MultiSurface element inside OriginalniHranice.
    /// </summary>
    public class StiOriginalniHranice
    {
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "MultiSurface", Namespace = "http://www.opengis.net/gml/3.2")]
        public Gml.MultiSurfaceType MultiSurface { get; set; }
    }
    #endregion

    #region STAVEBNI OBJEKT
    /// <summary>
    /// Building object written to two output datasets: one with a multi-surface boundary and one
    /// with a point. Fields whose FieldInfo lists both names appear in both, while the geometry
    /// columns are split between them. DetailniTEA and ZpusobyOchrany are named as related datasets
    /// and match the two RelatedFeatures lists below.
    /// </summary>
    [FeatureName("StavebniObjekt", "SO"), 
     OutDataset("StavebniObjekt", typeof(Gml.MultiSurfaceType), DatasetAliasName = "Stavební objekt"),
     OutDataset("StavebniObjektDefinicniBod", typeof(Gml.PointType), DatasetAliasName = "Definiční bod stavebního objektu")]
    [RelatedDataset("DetailniTEA"),
     RelatedDataset("ZpusobyOchrany")]
    [System.Xml.Serialization.XmlRootAttribute(ElementName = "StavebniObjekt", Namespace = "urn:cz:isvs:ruian:schemas:VymennyFormatTypy:v1")]
    public class StavebniObjektFeature : BaseFeature
    {
        #region [ Atributy ]
        /// <summary>
        /// The key is listed for both datasets, so polygon and point rows carry the same Kod.
        /// </summary>
        [PrimaryKey, FieldInfo(new string[] { "StavebniObjekt", "StavebniObjektDefinicniBod" }, "LongInt", "Kod", Alias = "Kód stavebního objektu")]
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "Kod", Namespace = "urn:cz:isvs:ruian:schemas:StavObjIntTypy:v1")]
        public System.Int64 Kod { get; set; }

        /// <summary>
        /// Raw nullable flag from XML, exported only through the Nespravny string property.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "Nespravny", Namespace = "urn:cz:isvs:ruian:schemas:StavObjIntTypy:v1")]
        public bool? SoiNespravny { get; set; }

        /// <summary>
        /// Same null/"1"/"0" mapping as the state flag, but no Length is given here.
        /// </summary>
        [FieldInfo(new string[] { "StavebniObjekt", "StavebniObjektDefinicniBod" }, "String", "Nespravny", Alias = "Příznak nesprávnosti")]
        [System.Xml.Serialization.XmlIgnore]
        public string Nespravny
        {
            get
            {
                // A missing element gives null, keeping "unknown" distinct from "0".
                if (!SoiNespravny.HasValue)
                    return null;
                return SoiNespravny.Value ? "1" : "0";
            }
        }

        /// <summary>
        /// XmlArray reads the CislaDomovni wrapper, and each CisloDomovni item comes from the
        /// CommonTypy namespace, not the building namespace.
        /// </summary>
        [System.Xml.Serialization.XmlArrayAttribute(ElementName = "CislaDomovni", Namespace = "urn:cz:isvs:ruian:schemas:StavObjIntTypy:v1"),
         System.Xml.Serialization.XmlArrayItemAttribute("CisloDomovni", Namespace = "urn:cz:isvs:ruian:schemas:CommonTypy:v1")]
        public List<string> SoiCislaDomovni { get; set; }

        /// <summary>
        /// Flattens the house-number list into one text column limited to 500 characters.
        /// </summary>
        [FieldInfo(new string[] { "StavebniObjekt", "StavebniObjektDefinicniBod" }, "String", "CislaDomovni", Alias = "Seznam čísel domovních", Length = 500)]
        [System.Xml.Serialization.XmlIgnore]
        public string CislaDomovni
        {
            get
            {
                // Joins items with a comma and a space, so a list holding "12" and "14" becomes
                // "12, 14", and an empty list becomes "".
                if (SoiCislaDomovni != null)
                    return string.Join(", ", SoiCislaDomovni.ToArray());
                // A missing list gives an empty string rather than null, unlike the other derived
                // fields in this class.
                return string.Empty;
            }
        }

        /// <summary>
        /// Nested wrapper for the identifying parcel, whose Id lives in the ParcelaIntTypy
        /// namespace.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "IdentifikacniParcela", Namespace = "urn:cz:isvs:ruian:schemas:StavObjIntTypy:v1")]
        public SoiIdentifikacniParcela SoiIdentifikacniParcela { get; set; }

        /// <summary>
        /// Exposes the parcel Id as a foreign key pointing at ParcelaFeature, with the output type
        /// named "Double".
        /// </summary>
        [ForeignKey(typeof(ParcelaFeature)), FieldInfo(new string[] { "StavebniObjekt", "StavebniObjektDefinicniBod" }, "Double", "IdentifikacniParcela", Alias = "Identifikační parcela")]
        [System.Xml.Serialization.XmlIgnore]
        public System.Int64? IdentifikacniParcela
        {
            get
            {
                // Null comes back both when the wrapper is absent and when the wrapper has no Id,
                // because PaiId is itself nullable.
                if (SoiIdentifikacniParcela != null)
                    return SoiIdentifikacniParcela.PaiId;
                return null;
            }
        }

        /// <summary>
        /// Code value whose allowed values are tied to the named domain in the output.
        /// </summary>
        [FieldInfo(new string[] { "StavebniObjekt", "StavebniObjektDefinicniBod" }, "ShortInt", "TypStavebnihoObjektuKod", Alias = "Typ stavebního objektu", DomainName = "CS_TYP_STAVEBNIHO_OBJEKTU")]
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "TypStavebnihoObjektuKod", Namespace = "urn:cz:isvs:ruian:schemas:StavObjIntTypy:v1")]
        public Int32? TypStavebnihoObjektuKod { get; set; }

        [FieldInfo(new string[] { "StavebniObjekt", "StavebniObjektDefinicniBod" }, "ShortInt", "ZpusobVyuzitiKod", Alias = "Způsob využití", DomainName = "CEM_ZPUSOB_VYUZITI_OBJEKTU")]
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "ZpusobVyuzitiKod", Namespace = "urn:cz:isvs:ruian:schemas:StavObjIntTypy:v1")]
        public Int32? ZpusobVyuzitiKod { get; set; }

        /// <summary>
        /// Nested wrapper for the parent municipal part; only its Kod is used.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "CastObce", Namespace = "urn:cz:isvs:ruian:schemas:StavObjIntTypy:v1")]
        public SoiCastObce SoiCastObce { get; set; }

        /// <summary>
        /// Foreign key toward CastObceFeature, taken from the nested Kod and null when the wrapper
        /// is missing.
        /// </summary>
        [ForeignKey(typeof(CastObceFeature)), FieldInfo(new string[] { "StavebniObjekt", "StavebniObjektDefinicniBod" }, "LongInt", "CastObce", Alias = "Nadřazená část obce")]
        [System.Xml.Serialization.XmlIgnore]
        public int? CastObce
        {
            get
            {
                if (SoiCastObce != null)
                    return SoiCastObce.CoiKod;
                return null;
            }
        }

        /// <summary>
        /// Nested wrapper for the Momc element; only its Kod is used.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "Momc", Namespace = "urn:cz:isvs:ruian:schemas:StavObjIntTypy:v1")]
        public SoiMomc SoiMomc { get; set; }

        /// <summary>
        /// Foreign key toward MomcFeature, taken from the nested Kod and null when the wrapper is
        /// missing.
        /// </summary>
        [ForeignKey(typeof(MomcFeature)), FieldInfo(new string[] { "StavebniObjekt", "StavebniObjektDefinicniBod" }, "LongInt", "Momc", Alias = "Nadřazený MOMC")]
        [System.Xml.Serialization.XmlIgnore]
        public int? Momc
        {
            get
            {
                if (SoiMomc != null)
                    return SoiMomc.MciKod;
                return null;
            }
        }

        [FieldInfo(new string[] { "StavebniObjekt", "StavebniObjektDefinicniBod" }, "Date", "PlatiOd", Alias = "Začátek platnosti")]
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "PlatiOd", Namespace = "urn:cz:isvs:ruian:schemas:StavObjIntTypy:v1")]
        public System.DateTime? PlatiOd { get; set; }

        [FieldInfo(new string[] { "StavebniObjekt", "StavebniObjektDefinicniBod" }, "Date", "PlatiDo", Alias = "Konec platnosti")]
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "PlatiDo", Namespace = "urn:cz:isvs:ruian:schemas:StavObjIntTypy:v1")]
        public System.DateTime? PlatiDo { get; set; }

        [FieldInfo(new string[] { "StavebniObjekt", "StavebniObjektDefinicniBod" }, "Double", "IdTransakce", Alias = "ID transakce v RÚIAN")]
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "IdTransakce", Namespace = "urn:cz:isvs:ruian:schemas:StavObjIntTypy:v1")]
        public long? IdTransakce { get; set; }

        [FieldInfo(new string[] { "StavebniObjekt", "StavebniObjektDefinicniBod" }, "Double", "GlobalniIdNavrhuZmeny", Alias = "ID návrhu změny v ISÚI")]
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "GlobalniIdNavrhuZmeny", Namespace = "urn:cz:isvs:ruian:schemas:StavObjIntTypy:v1")]
        public long? GlobalniIdNavrhuZmeny { get; set; }

        [FieldInfo(new string[] { "StavebniObjekt", "StavebniObjektDefinicniBod" }, "Double", "IsknBudovaId", Alias = "ID budovy v ISKN")]
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "IsknBudovaId", Namespace = "urn:cz:isvs:ruian:schemas:StavObjIntTypy:v1")]
        public long? IsknBudovaId { get; set; }

        [FieldInfo(new string[] { "StavebniObjekt", "StavebniObjektDefinicniBod" }, "Date", "Dokonceni", Alias = "Datum dokončení stavebního objektu")]
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "Dokonceni", Namespace = "urn:cz:isvs:ruian:schemas:StavObjIntTypy:v1")]
        public System.DateTime? Dokonceni { get; set; }

        /// <summary>
        /// From here on the dataset names are listed point-first instead of polygon-first, but the
        /// same two datasets receive these fields.
        /// </summary>
        [FieldInfo(new string[] { "StavebniObjektDefinicniBod", "StavebniObjekt" }, "ShortInt", "DruhKonstrukceKod", Alias = "Druh svislé nosné konstrukce", DomainName = "CE_DRUH_KONSTRUKCE")]
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "DruhKonstrukceKod", Namespace = "urn:cz:isvs:ruian:schemas:StavObjIntTypy:v1")]
        public Int32? DruhKonstrukceKod { get; set; }

        [FieldInfo(new string[] { "StavebniObjektDefinicniBod", "StavebniObjekt" }, "LongInt", "ObestavenyProstor", Alias = "Obestavěný prostor v m3")]
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "ObestavenyProstor", Namespace = "urn:cz:isvs:ruian:schemas:StavObjIntTypy:v1")]
        public long? ObestavenyProstor { get; set; }

        [FieldInfo(new string[] { "StavebniObjektDefinicniBod", "StavebniObjekt" }, "ShortInt", "PocetBytu", Alias = "Počet bytů u stavebního objektu s byty")]
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "PocetBytu", Namespace = "urn:cz:isvs:ruian:schemas:StavObjIntTypy:v1")]
        public Int32? PocetBytu { get; set; }

        [FieldInfo(new string[] { "StavebniObjektDefinicniBod", "StavebniObjekt" }, "ShortInt", "PocetPodlazi", Alias = "Počet nadzemních a podzemních podlaží")]
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "PocetPodlazi", Namespace = "urn:cz:isvs:ruian:schemas:StavObjIntTypy:v1")]
        public Int32? PocetPodlazi { get; set; }

        [FieldInfo(new string[] { "StavebniObjektDefinicniBod", "StavebniObjekt" }, "LongInt", "PodlahovaPlocha", Alias = "Podlahová plocha v m2")]
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "PodlahovaPlocha", Namespace = "urn:cz:isvs:ruian:schemas:StavObjIntTypy:v1")]
        public long? PodlahovaPlocha { get; set; }

        [FieldInfo(new string[] { "StavebniObjektDefinicniBod", "StavebniObjekt" }, "ShortInt", "PripojeniKanalizaceKod", Alias = "Připojení na kanalizační síť", DomainName = "CE_PRIPOJENI_KANAL")]
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "PripojeniKanalizaceKod", Namespace = "urn:cz:isvs:ruian:schemas:StavObjIntTypy:v1")]
        public Int32? PripojeniKanalizaceKod { get; set; }

        [FieldInfo(new string[] { "StavebniObjektDefinicniBod", "StavebniObjekt" }, "ShortInt", "PripojeniPlynKod", Alias = "Připojení na rozvod plynu", DomainName = "CE_PRIPOJENI_PLYNU")]
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "PripojeniPlynKod", Namespace = "urn:cz:isvs:ruian:schemas:StavObjIntTypy:v1")]
        public Int32? PripojeniPlynKod { get; set; }

        [FieldInfo(new string[] { "StavebniObjektDefinicniBod", "StavebniObjekt" }, "ShortInt", "PripojeniVodovodKod", Alias = "Připojení na vodovod", DomainName = "CE_PRIPOJENI_VODY")]
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "PripojeniVodovodKod", Namespace = "urn:cz:isvs:ruian:schemas:StavObjIntTypy:v1")]
        public Int32? PripojeniVodovodKod { get; set; }

        [FieldInfo(new string[] { "StavebniObjektDefinicniBod", "StavebniObjekt" }, "ShortInt", "VybaveniVytahemKod", Alias = "Vybavení výtahem", DomainName = "CE_VYBAVENI_VYTAHEM")]
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "VybaveniVytahemKod", Namespace = "urn:cz:isvs:ruian:schemas:StavObjIntTypy:v1")]
        public Int32? VybaveniVytahemKod { get; set; }

        [FieldInfo(new string[] { "StavebniObjektDefinicniBod", "StavebniObjekt" }, "LongInt", "ZastavenaPlocha", Alias = "Zastavěná plocha v m2")]
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "ZastavenaPlocha", Namespace = "urn:cz:isvs:ruian:schemas:StavObjIntTypy:v1")]
        public long? ZastavenaPlocha { get; set; }

        [FieldInfo(new string[] { "StavebniObjektDefinicniBod", "StavebniObjekt" }, "ShortInt", "ZpusobVytapeniKod", Alias = "Způsob vytápění", DomainName = "CE_ZPUSOB_VYTAPENI")]
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "ZpusobVytapeniKod", Namespace = "urn:cz:isvs:ruian:schemas:StavObjIntTypy:v1")]
        public Int32? ZpusobVytapeniKod { get; set; }

        #region [[ RELATED FEATURES ]]

        /// <summary>
        /// Child records from the DetailniTEA list, marked RelatedFeatures so they are handled
        /// apart from the flat fields.
        /// </summary>
        [RelatedFeatures]
        [System.Xml.Serialization.XmlArrayAttribute(ElementName = "DetailniTEA", Namespace = "urn:cz:isvs:ruian:schemas:StavObjIntTypy:v1"),
         System.Xml.Serialization.XmlArrayItemAttribute("DetailniTEA", Namespace = "urn:cz:isvs:ruian:schemas:StavObjIntTypy:v1")]
        public List<VfrRelatedFeatures.DetailniTEARelFeature> DetailniTEA { get; set; }

        /// <summary>
        /// The wrapper element is in the building namespace, while each ZpusobOchrany item is read
        /// from the CommonTypy namespace.
        /// </summary>
        [RelatedFeatures]
        [System.Xml.Serialization.XmlArrayAttribute(ElementName = "ZpusobyOchrany", Namespace = "urn:cz:isvs:ruian:schemas:StavObjIntTypy:v1"),
         System.Xml.Serialization.XmlArrayItemAttribute("ZpusobOchrany", Namespace = "urn:cz:isvs:ruian:schemas:CommonTypy:v1")]
        public List<VfrRelatedFeatures.ZpusobOchranyRelFeature> ZpusobyOchrany { get; set; }

        #endregion
        #endregion

        #region [ Geometrie ]

        /// <summary>
        /// Records which geometry source was found for the polygon dataset only. The field is a
        /// non-nullable int, so every row gets a value.
        /// </summary>
        [FieldInfo(new string[] { "StavebniObjekt" }, "ShortInt", "Zdroj", Alias = "Zdroj geometrie", DomainName = "ZDROJ_GEOMETRIE")]
        [System.Xml.Serialization.XmlIgnore]
        public int Zdroj
        {
            get
            {
                // First priority is the original boundary: when it and its MultiSurface are both
                // present, it wins even if an OMPV boundary also exists.
                if (SoiGeometrie != null && SoiGeometrie.HraniceOrig != null && SoiGeometrie.HraniceOrig.MultiSurface != null)
                    return (Int32)DomenyZdrojGeometrie.OriginalniHranice;
                // Second priority is the OMPV boundary, checked only when the original boundary or
                // its MultiSurface is missing.
                if (SoiGeometrie != null && SoiGeometrie.HraniceOmpv != null && SoiGeometrie.HraniceOmpv.MultiSurface != null)
                    return (Int32)DomenyZdrojGeometrie.OriginalniHraniceZOmpv;
                // Fallback when neither boundary has a MultiSurface; it is returned without
                // checking that a definition point exists.
                return (Int32)DomenyZdrojGeometrie.DefinicniBod;
            }
        }

        /// <summary>
        /// Raw Geometrie element holding the point and the two boundary variants; all exported
        /// geometry and Zdroj are derived from it.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "Geometrie", Namespace = "urn:cz:isvs:ruian:schemas:StavObjIntTypy:v1")]
        public SoiGeometrie SoiGeometrie { get; set; }

        /// <summary>
        /// The point geometry goes only to the point dataset.
        /// </summary>
        [FieldInfo(new string[] { "StavebniObjektDefinicniBod" }, "Geometry", "DefinicniBod")]
        [System.Xml.Serialization.XmlIgnore]
        public Gml.PointType DefinicniBod
        {
            get
            {
                // A missing Geometrie or DefinicniBod wrapper gives null rather than throwing.
                if (SoiGeometrie != null && SoiGeometrie.DefBod != null)
                    return SoiGeometrie.DefBod.Point;
                return null;
            }
        }

        /// <summary>
        /// Original boundary for the polygon dataset; it is null when the wrapper or its
        /// MultiSurface is missing.
        /// </summary>
        [FieldInfo(new string[] { "StavebniObjekt" }, "Geometry", "OriginalniHranice")]
        [System.Xml.Serialization.XmlIgnore]
        public Gml.MultiSurfaceType OriginalniHranice
        {
            get
            {
                if (SoiGeometrie != null && SoiGeometrie.HraniceOrig != null)
                    return SoiGeometrie.HraniceOrig.MultiSurface;
                return null;
            }
        }

        /// <summary>
        /// OMPV boundary, exported as its own geometry column in the polygon dataset, alongside
        /// OriginalniHranice.
        /// </summary>
        [FieldInfo(new string[] { "StavebniObjekt" }, "Geometry", "OriginalniHraniceOmpv")]
        [System.Xml.Serialization.XmlIgnore]
        public Gml.MultiSurfaceType OriginalniHraniceOmpv
        {
            get
            {
                if (SoiGeometrie != null && SoiGeometrie.HraniceOmpv != null)
                    return SoiGeometrie.HraniceOmpv.MultiSurface;
                return null;
            }
        }
        #endregion
    }

    /// <summary>
    /// Wrapper for the CastObce element; its Kod is read from the CastObceIntTypy namespace.
    /// </summary>
    public class SoiCastObce
    {
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "Kod", Namespace = "urn:cz:isvs:ruian:schemas:CastObceIntTypy:v1")]
        public int? CoiKod { get; set; }
    }

    /// <summary>
    /// Wrapper for the identifying parcel; the Id is a 64-bit nullable value.
    /// </summary>
    public class SoiIdentifikacniParcela
    {
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "Id", Namespace = "urn:cz:isvs:ruian:schemas:ParcelaIntTypy:v1")]
        public long? PaiId { get; set; }
    }

    /// <summary>
    /// Wrapper for the Momc element; its Kod is read from the MomcIntTypy namespace.
    /// </summary>
    public class SoiMomc
    {
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "Kod", Namespace = "urn:cz:isvs:ruian:schemas:MomcIntTypy:v1")]
        public int? MciKod { get; set; }
    }

    /// <summary>
    /// Mirrors the Geometrie element of a building, with three optional children that may each be
    /// absent.
    /// </summary>
    public class SoiGeometrie
    {
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "DefinicniBod", Namespace = "urn:cz:isvs:ruian:schemas:StavObjIntTypy:v1")]
        public SoiDefinicniBod DefBod { get; set; }

        /// <summary>
        /// IsNullable accepts an xsi:nil boundary, which leaves HraniceOrig null and lets Zdroj
        /// move on to the next source.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "OriginalniHranice", Namespace = "urn:cz:isvs:ruian:schemas:StavObjIntTypy:v1", IsNullable = true)]
        public SoiOriginalniHranice HraniceOrig { get; set; }

        /// <summary>
        /// Also accepts xsi:nil; a nil or missing OMPV boundary makes Zdroj fall back to
        /// DefinicniBod when there is no original boundary.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "OriginalniHraniceOmpv", Namespace = "urn:cz:isvs:ruian:schemas:StavObjIntTypy:v1", IsNullable = true)]
        public SoiOriginalniHraniceOmpv HraniceOmpv { get; set; }
    }

    /// <summary>
    /// Holds the GML 3.2 Point element of the definition point.
    /// </summary>
    public class SoiDefinicniBod
    {
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "Point", Namespace = "http://www.opengis.net/gml/3.2")]
        public Gml.PointType Point { get; set; }
    }
    /// <summary>
    /// Holds the GML 3.2 MultiSurface of the original boundary.
    /// </summary>
    public class SoiOriginalniHranice
    {
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "MultiSurface", Namespace = "http://www.opengis.net/gml/3.2")]
        public Gml.MultiSurfaceType MultiSurface { get; set; }
    }
    /// <summary>
    /// Holds the GML 3.2 MultiSurface of the OMPV boundary, with the same shape as
    /// SoiOriginalniHranice but bound to its own element.
    /// </summary>
    public class SoiOriginalniHraniceOmpv
    {
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "MultiSurface", Namespace = "http://www.opengis.net/gml/3.2")]
        public Gml.MultiSurfaceType MultiSurface { get; set; }
    }
    #endregion
}
