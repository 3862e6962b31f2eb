/*
 * Maps one AdresniMisto XML element onto AdresniMistoFeature through System.Xml.Serialization
 * attributes. Elements nested deeper in the XML land in small wrapper classes, each mirroring one
 * level of nesting and its own namespace: AmiStavebniObjekt, AmiUlice, AmiGeometrie,
 * AmiDefinicniBod and AmiAdresniBod. The read-only properties Nespravny, StavebniObjekt, Ulice and
 * DefinicniBod are recomputed from those wrappers on every read. They only hold data after
 * deserialization has filled the wrappers, and they return null wherever a level along the path is
 * missing.
 */
using RALRARIX.GdbFeature;
using RALRARIX.GdbFeature.Attributes;
using RALRARIX.Xml2DotNet.Gml;
using System;
using System.Xml.Serialization;

namespace RALRARIX.Xml2DotNet.VfrFeatures
{
    [FeatureName("AdresniMisto", "AD")]
    [OutDataset("AdresniMisto", typeof(PointType), DatasetAliasName = "Adresní místo")]
    [XmlRoot(ElementName = "AdresniMisto", Namespace = "urn:cz:isvs:ruian:schemas:VymennyFormatTypy:v1")]
    public class AdresniMistoFeature : BaseFeature
    {

        /// <summary>
        /// Kod is a non-nullable long, so input without a Kod element in this namespace leaves it
        /// at 0 rather than null.
        /// </summary>
        [PrimaryKey]
        [FieldInfo(new[] { "AdresniMisto" }, "LongInt", "Kod", Alias = "Kód adresního místa")]
        [XmlElement(ElementName = "Kod", Namespace = "urn:cz:isvs:ruian:schemas:AdrMistoIntTypy:v1")]
        public long Kod { get; set; }

        /// <summary>
        /// Raw flag as read from the XML; it stays null when the Nespravny element is absent, and
        /// Nespravny below passes that on as null instead of "0".
        /// </summary>
        [XmlElement(ElementName = "Nespravny", Namespace = "urn:cz:isvs:ruian:schemas:AdrMistoIntTypy:v1")]
        public bool? AmiNespravny { get; set; }
        
        [FieldInfo(new[] { "AdresniMisto" }, "String", "Nespravny", Alias = "Příznak nesprávnosti", Length = 1)]
        [XmlIgnore]
        public string Nespravny
        {
            // Turns the three states of AmiNespravny into a one-character string: true gives "1",
            // false gives "0", and a missing element gives null, so absence stays distinguishable
            // from a false flag.
            get
            {
                if (AmiNespravny == null) return null;
                if (AmiNespravny.Value) return "1"; // Prvek je nesprávný
                return "0";// Prvek není nesprávný
            }
        }

        [FieldInfo(new[] { "AdresniMisto" }, "ShortInt", "CisloDomovni", Alias = "Číslo domovní")]
        [XmlElement(ElementName = "CisloDomovni", Namespace = "urn:cz:isvs:ruian:schemas:AdrMistoIntTypy:v1")]
        public int? CisloDomovni { get; set; }

        [FieldInfo(new[] { "AdresniMisto" }, "ShortInt", "CisloOrientacni", Alias = "Číselná část čísla orientačního")]
        [XmlElement(ElementName = "CisloOrientacni", Namespace = "urn:cz:isvs:ruian:schemas:AdrMistoIntTypy:v1")]
        public int? CisloOrientacni { get; set; }

        [FieldInfo(new[] { "AdresniMisto" }, "String", "CisloOrientacniPismeno", Alias = "Koncové písmeno čísla orientačního", Length = 1)]
        [XmlElement(ElementName = "CisloOrientacniPismeno", Namespace = "urn:cz:isvs:ruian:schemas:AdrMistoIntTypy:v1")]
        public string CisloOrientacniPismeno { get; set; }

        [FieldInfo(new[] { "AdresniMisto" }, "LongInt", "Psc", Alias = "PSČ adresní pošty" )]
        [XmlElement(ElementName = "Psc", Namespace = "urn:cz:isvs:ruian:schemas:AdrMistoIntTypy:v1")]
        public int? Psc { get; set; }

        /// <summary>
        /// Wrapper for the nested StavebniObjekt element; the code value sits one level further
        /// down, in the Kod element read by AmiStavebniObjekt.
        /// </summary>
        [XmlElement(ElementName = "StavebniObjekt", Namespace = "urn:cz:isvs:ruian:schemas:AdrMistoIntTypy:v1")]
        public AmiStavebniObjekt AmiStavebniObjekt { get; set; }

        [ForeignKey(typeof(StavebniObjektFeature))]
        [FieldInfo(new[] { "AdresniMisto" }, "LongInt", "StavebniObjekt", Alias = "Nadřazený stavební objekt" )]
        [XmlIgnore]
        public int? StavebniObjekt { get {
                // Null comes back in two cases: the StavebniObjekt element is missing, or it is
                // present but has no Kod, because SoiKod is itself nullable and is returned as is.
                if (AmiStavebniObjekt != null)
                    return AmiStavebniObjekt.SoiKod;
                return null;
            } }

        [XmlElement(ElementName = "Ulice", Namespace = "urn:cz:isvs:ruian:schemas:AdrMistoIntTypy:v1")]
        public AmiUlice AmiUlice { get; set; }

        [ForeignKey(typeof(UliceFeature))]
        [FieldInfo(new[] { "AdresniMisto" }, "LongInt", "Ulice", Alias = "Nadřazená ulice" )]
        [XmlIgnore]
        public int? Ulice { get {
                // Same two-step lookup as StavebniObjekt: null when either the Ulice element or
                // its inner Kod is missing.
                if (AmiUlice != null)
                    return AmiUlice.UliKod;
                return null;
            } }

        [FieldInfo(new[] { "AdresniMisto" }, "Date", "PlatiOd", Alias = "Začátek platnosti")]
        [XmlElement(ElementName = "PlatiOd", Namespace = "urn:cz:isvs:ruian:schemas:AdrMistoIntTypy:v1")]
        public DateTime? PlatiOd { get; set; }

        [FieldInfo(new[] { "AdresniMisto" }, "Date", "PlatiDo", Alias = "Konec platnosti")]
        [XmlElement(ElementName = "PlatiDo", Namespace = "urn:cz:isvs:ruian:schemas:AdrMistoIntTypy:v1")]
        public DateTime? PlatiDo { get; set; }

        [FieldInfo(new[] { "AdresniMisto" }, "Double", "IdTransakce", Alias = "ID transakce v RÚIAN")]
        [XmlElement(ElementName = "IdTransakce", Namespace = "urn:cz:isvs:ruian:schemas:AdrMistoIntTypy:v1")]
        public long? IdTransakce { get; set; }

        [FieldInfo(new[] { "AdresniMisto" }, "Double", "GlobalniIdNavrhuZmeny", Alias = "ID návrhu změny v ISÚI")]
        [XmlElement(ElementName = "GlobalniIdNavrhuZmeny", Namespace = "urn:cz:isvs:ruian:schemas:AdrMistoIntTypy:v1")]
        public long? GlobalniIdNavrhuZmeny { get; set; }

        /// <summary>
        /// Unlike StavebniObjekt and Ulice, this reference is read straight from a flat VOKod
        /// element, so no wrapper or getter is involved and the XML name differs from the property
        /// name.
        /// </summary>
        [ForeignKey(typeof(VolebniOkrsekFeature))]
        [FieldInfo(new[] { "AdresniMisto" }, "LongInt", "VO_Kod", Alias = "Kód volebního okrsku" )]
        [XmlElement(ElementName = "VOKod", Namespace = "urn:cz:isvs:ruian:schemas:AdrMistoIntTypy:v1")]
        public int? VO_Kod { get; set; }
        
        /// <summary>
        /// XmlIgnore keeps Adresa out of deserialization, so it stays null until something assigns
        /// it through the setter.
        /// </summary>
        [FieldInfo(new[] { "AdresniMisto" }, "String", "Adresa", Alias = "Adresa", Length = 150)]
        [XmlIgnore]
        public string Adresa { get; set; }

        [XmlElement(ElementName = "Geometrie", Namespace = "urn:cz:isvs:ruian:schemas:AdrMistoIntTypy:v1")]
        public AmiGeometrie AmiGeometrie { get; set; }

        [FieldInfo(new[] { "AdresniMisto" }, "Geometry", "DefinicniBod")]
        [XmlIgnore]
        public PointType DefinicniBod {
            get
            {
                // Walks Geometrie, DefinicniBod and AdresniBod in turn and checks each for null. A
                // partial geometry, such as a Geometrie element with no DefinicniBod, therefore
                // yields null instead of a NullReferenceException.
                if (AmiGeometrie != null && AmiGeometrie.DefBod != null && AmiGeometrie.DefBod.AmiAdresniBod != null)
                    return AmiGeometrie.DefBod.AmiAdresniBod.Point;
                return null;
            }
        }
    }

    /// <summary>
    /// Its Kod is matched in the StavObjIntTypy namespace, not in the AdresniMisto one used by the
    /// parent's Kod.
    /// </summary>
    public class AmiStavebniObjekt
    {
        [XmlElement(ElementName = "Kod", Namespace = "urn:cz:isvs:ruian:schemas:StavObjIntTypy:v1")]
        public int? SoiKod { get; set; }
    }

    public class AmiUlice
    {
        [XmlElement(ElementName = "Kod", Namespace = "urn:cz:isvs:ruian:schemas:UliceIntTypy:v1")]
        public int? UliKod { get; set; }
    }

    /// <summary>
    /// First of three nested wrappers that follow Geometrie, DefinicniBod and AdresniBod down to
    /// the GML 3.2 point that DefinicniBod returns.
    /// </summary>
    public class AmiGeometrie
    {
        [XmlElement(ElementName = "DefinicniBod", Namespace = "urn:cz:isvs:ruian:schemas:AdrMistoIntTypy:v1")]
        public AmiDefinicniBod DefBod { get; set; }
    }

    public class AmiDefinicniBod
    {
        [XmlElement(ElementName = "AdresniBod", Namespace = "urn:cz:isvs:ruian:schemas:AdrMistoIntTypy:v1")]
        public AmiAdresniBod AmiAdresniBod { get; set; }
    }

    public class AmiAdresniBod
    {
        [XmlElement(ElementName = "Point", Namespace = "http://www.opengis.net/gml/3.2")]
        public PointType Point { get; set; }
    }
}
