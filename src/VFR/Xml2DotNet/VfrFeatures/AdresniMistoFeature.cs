/*
 * Maps one address-point element of the exchange XML onto a flat record. XmlSerializer fills the
 * Xml-annotated properties, including the small nested holder classes at the end of the file. The
 * XmlIgnore getters then read through those holders to expose the parent codes, the flag and the
 * point as single values declared by FieldInfo. The getters compute on every read and keep no
 * state of their own, so they always reflect what the deserializer stored. Every nested hop is
 * null-checked, so a missing element yields null rather than an exception.
 */
using RALRARIX.VFR.GdbFeature;
using RALRARIX.VFR.GdbFeature.Attributes;
using RALRARIX.VFR.Xml2DotNet.Gml;
using System;
using System.Xml.Serialization;

namespace RALRARIX.VFR.Xml2DotNet.VfrFeatures {

    /// <summary>
    /// Objektová třída AdresniMisto Adresní místo je místem s pevně určenou polohou, které je
    /// identifikováno jedinečným číslem popisným přiděleným stavebnímu objektu nebo číslem
    /// evidenčním přidělovaným pozemku, který je veden v katastru v druhu „ostatní plocha“ a
    /// pomocným názvem „rekreace“ a vymezen hranicí nově zapsaného pozemku (v trvalé zástavbě)
    /// nebo hranicí stavebního objektu (v zástavbě roztroušené).
    /// </summary>
    [FeatureName("AdresniMisto", "AD")]
    [OutDataset("AdresniMisto", typeof(PointType), DatasetAliasName = "Adresní místo")]
    [XmlRoot(ElementName = "AdresniMisto", Namespace = "urn:cz:isvs:ruian:schemas:VymennyFormatTypy:v1")]
    public class AdresniMistoFeature : BaseFeature {
        /// <summary>
        /// Non-nullable, so an address point whose XML lacks a Kod element in this namespace
        /// deserializes with 0 rather than failing.
        /// </summary>
        [PrimaryKey]
        [FieldInfo(new string[] { "AdresniMisto" }, "LongInt", "Kod", Alias = "Kód adresního místa")]
        [XmlElement(ElementName = "Kod", Namespace = "urn:cz:isvs:ruian:schemas:AdrMistoIntTypy:v1")]
        public long Kod { get; set; }

        /// <summary>
        /// Raw flag as parsed by XmlSerializer. It stays null when the element is absent, and the
        /// Nespravny getter passes that null on.
        /// </summary>
        [XmlElement(ElementName = "Nespravny", Namespace = "urn:cz:isvs:ruian:schemas:AdrMistoIntTypy:v1")]
        public Nullable<bool> AmiNespravny { get; set; }

        [FieldInfo(new string[] { "AdresniMisto" }, "String", "Nespravny", Alias = "Příznak nesprávnosti", Length = 1)]
        [XmlIgnore]
        public string Nespravny
        {
            get
            {
                // Turns the three-state flag into a one-character string matching Length = 1: true
                // gives "1", false gives "0", and an absent element gives null.
                if (AmiNespravny.HasValue)
                {
                    return AmiNespravny.Value ? "1" : "0";
                }
                else
                {
                    return null;
                }
            }
        }

        [FieldInfo(new string[] { "AdresniMisto" }, "ShortInt", "CisloDomovni", Alias = "Číslo domovní")]
        [XmlElement(ElementName = "CisloDomovni", Namespace = "urn:cz:isvs:ruian:schemas:AdrMistoIntTypy:v1")]
        public Nullable<Int32> CisloDomovni { get; set; }

        [FieldInfo(new string[] { "AdresniMisto" }, "ShortInt", "CisloOrientacni", Alias = "Číselná část čísla orientačního")]
        [XmlElement(ElementName = "CisloOrientacni", Namespace = "urn:cz:isvs:ruian:schemas:AdrMistoIntTypy:v1")]
        public Nullable<Int32> CisloOrientacni { get; set; }

        [FieldInfo(new string[] { "AdresniMisto" }, "String", "CisloOrientacniPismeno", Alias = "Koncové písmeno čísla orientačního", Length = 1)]
        [XmlElement(ElementName = "CisloOrientacniPismeno", Namespace = "urn:cz:isvs:ruian:schemas:AdrMistoIntTypy:v1")]
        public string CisloOrientacniPismeno { get; set; }

        [FieldInfo(new string[] { "AdresniMisto" }, "LongInt", "Psc", Alias = "PSČ adresní pošty")]
        [XmlElement(ElementName = "Psc", Namespace = "urn:cz:isvs:ruian:schemas:AdrMistoIntTypy:v1")]
        public Nullable<int> Psc { get; set; }

        /// <summary>
        /// Wrapper for the nested StavebniObjekt element, whose inner Kod sits in a different
        /// namespace declared on AmiStavebniObjekt.
        /// </summary>
        [XmlElement(ElementName = "StavebniObjekt", Namespace = "urn:cz:isvs:ruian:schemas:AdrMistoIntTypy:v1")]
        public AmiStavebniObjekt AmiStavebniObjekt { get; set; }

        [ForeignKey(typeof(StavebniObjektFeature))]
        [FieldInfo(new string[] { "AdresniMisto" }, "LongInt", "StavebniObjekt", Alias = "Nadřazený stavební objekt")]
        [XmlIgnore]
        public Nullable<Int32> StavebniObjekt
        {
            get
            {
                // Null when the StavebniObjekt element is missing. It is also null when that
                // element is present but has no Kod, since SoiKod is itself nullable.
                if (this.AmiStavebniObjekt != null)
                {
                    return this.AmiStavebniObjekt.SoiKod;
                }
                else
                {
                    return null;
                }
            }
        }

        [XmlElement(ElementName = "Ulice", Namespace = "urn:cz:isvs:ruian:schemas:AdrMistoIntTypy:v1")]
        public AmiUlice AmiUlice { get; set; }

        [ForeignKey(typeof(UliceFeature))]
        [FieldInfo(new string[] { "AdresniMisto" }, "LongInt", "Ulice", Alias = "Nadřazená ulice")]
        [XmlIgnore]
        public Nullable<Int32> Ulice
        {
            get
            {
                // The same two null cases as StavebniObjekt apply: no Ulice element, or an Ulice
                // element without a Kod.
                if (this.AmiUlice != null)
                {
                    return this.AmiUlice.UliKod;
                }
                else
                {
                    return null;
                }
            }
        }

        [FieldInfo(new string[] { "AdresniMisto" }, "Date", "PlatiOd", Alias = "Začátek platnosti")]
        [XmlElement(ElementName = "PlatiOd", Namespace = "urn:cz:isvs:ruian:schemas:AdrMistoIntTypy:v1")]
        public Nullable<DateTime> PlatiOd { get; set; }

        [FieldInfo(new string[] { "AdresniMisto" }, "Date", "PlatiDo", Alias = "Konec platnosti")]
        [XmlElement(ElementName = "PlatiDo", Namespace = "urn:cz:isvs:ruian:schemas:AdrMistoIntTypy:v1")]
        public Nullable<DateTime> PlatiDo { get; set; }

        [FieldInfo(new string[] { "AdresniMisto" }, "Double", "IdTransakce", Alias = "ID transakce v RÚIAN")]
        [XmlElement(ElementName = "IdTransakce", Namespace = "urn:cz:isvs:ruian:schemas:AdrMistoIntTypy:v1")]
        public Nullable<long> IdTransakce { get; set; }
        
        [FieldInfo(new string[] { "AdresniMisto" }, "Double", "GlobalniIdNavrhuZmeny", Alias = "ID návrhu změny v ISÚI")]
        [XmlElement(ElementName = "GlobalniIdNavrhuZmeny", Namespace = "urn:cz:isvs:ruian:schemas:AdrMistoIntTypy:v1")]
        public Nullable<long> GlobalniIdNavrhuZmeny { get; set; }

        /// <summary>
        /// Read directly from the VOKod element, unlike StavebniObjekt and Ulice, so no wrapper
        /// class is involved.
        /// </summary>
        [ForeignKey(typeof(VolebniOkrsekFeature))]
        [FieldInfo(new string[] { "AdresniMisto" }, "LongInt", "VO_Kod", Alias = "Kód volebního okrsku")]
        [XmlElement(ElementName = "VOKod", Namespace = "urn:cz:isvs:ruian:schemas:AdrMistoIntTypy:v1")]
        public Nullable<Int32> VO_Kod { get; set; }

        /// <summary>
        /// Marked XmlIgnore but has a setter, so deserialization never fills it; it stays null
        /// unless other code assigns it.
        /// </summary>
        [FieldInfo(new string[] { "AdresniMisto" }, "String", "Adresa", Alias = "Adresa", Length = 150)]
        [XmlIgnore]
        public string Adresa { get; set; }

        [XmlElement(ElementName = "Geometrie", Namespace = "urn:cz:isvs:ruian:schemas:AdrMistoIntTypy:v1")]
        public AmiGeometrie AmiGeometrie { get; set; }

        [FieldInfo(new string[] { "AdresniMisto" }, "Geometry", "DefinicniBod")]
        [XmlIgnore]
        public PointType DefinicniBod
        {
            get
            {
                // Walks Geometrie, DefinicniBod and AdresniBod in that order. A gap at any level
                // returns null instead of throwing, so an address point without geometry reads as
                // an empty point.
                if (this.AmiGeometrie != null 
                    && this.AmiGeometrie.DefBod != null 
                    && this.AmiGeometrie.DefBod.AmiAdresniBod != null)
                {
                    return this.AmiGeometrie.DefBod.AmiAdresniBod.Point;
                }
                else
                {
                    return null;
                }
            }
        }

    }

    /// <summary>
    /// Holds only the Kod of the StavebniObjekt child. The StavObjIntTypy namespace must match the
    /// input exactly, because XmlSerializer skips elements in any other namespace and SoiKod would
    /// then stay null.
    /// </summary>
    public class AmiStavebniObjekt {
        [XmlElement(ElementName = "Kod", Namespace = "urn:cz:isvs:ruian:schemas:StavObjIntTypy:v1")]
        public Nullable<Int32> SoiKod { get; set; }
    }
    public class AmiUlice {
        [XmlElement(ElementName = "Kod", Namespace = "urn:cz:isvs:ruian:schemas:UliceIntTypy:v1")]
        public Nullable<Int32> UliKod { get; set; }
    }
    /// <summary>
    /// AmiGeometrie, AmiDefinicniBod and AmiAdresniBod mirror the nesting
    /// Geometrie/DefinicniBod/AdresniBod/Point, so XmlSerializer can reach the GML point that
    /// DefinicniBod exposes.
    /// </summary>
    public class AmiGeometrie {
        [XmlElement(ElementName = "DefinicniBod", Namespace = "urn:cz:isvs:ruian:schemas:AdrMistoIntTypy:v1")]
        public AmiDefinicniBod DefBod { get; set; }
    }
    public class AmiDefinicniBod {
        [XmlElement(ElementName = "AdresniBod", Namespace = "urn:cz:isvs:ruian:schemas:AdrMistoIntTypy:v1")]
        public AmiAdresniBod AmiAdresniBod { get; set; }
    }
    public class AmiAdresniBod {
        /// <summary>
        /// The point element lives in the GML 3.2 namespace, not the address namespace. It is
        /// parsed into the PointType that OutDataset names as this dataset's geometry type.
        /// </summary>
        [XmlElement(ElementName = "Point", Namespace = "http://www.opengis.net/gml/3.2")]
        public PointType Point { get; set; }
    }
}
