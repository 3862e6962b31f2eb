/*
 * Maps one Pou element of the exchange format to a flat feature record. XmlSerializer fills the
 * settable properties from child elements. The read-only getters marked XmlIgnore then turn the
 * nullable flag into text and walk the nested PuiOrp and PuiGeometrie wrappers, which are defined
 * in PouIntTypy.cs. Where a link in that chain is missing, a getter returns null rather than
 * throwing. Every FieldInfoAttribute names only the one Pou dataset.
 */
namespace RALRARIX.Xml2DotNet.VfrFeatures
{
    using RALRARIX.GdbFeature;
    using RALRARIX.GdbFeature.Attributes;
    using System;
    using System.Xml.Serialization;
    
    /// <summary>
    /// The root name and namespace must match the incoming element for deserialization to start.
    /// The dataset name given to OutDatasetAttribute is the same string that each
    /// FieldInfoAttribute below lists.
    /// </summary>
    [XmlRootAttribute(ElementName = "Pou", Namespace = "urn:cz:isvs:ruian:schemas:VymennyFormatTypy:v1")]
    [OutDatasetAttribute("Pou", typeof(Gml.MultiSurfaceType), DatasetAliasName = "Pou")]
    [FeatureNameAttribute("Pou", "PU")]
    public class PouFeature: BaseFeature {
        
        /// <summary>
        /// Kod is a non-nullable long, so an element lacking Kod deserializes to 0 rather than
        /// null.
        /// </summary>
        [PrimaryKeyAttribute()]
        [XmlElementAttribute("Kod", Namespace = "urn:cz:isvs:ruian:schemas:PouIntTypy:v1")]
        [FieldInfoAttribute(new string[] {
                "Pou"}, fieldType: "LongInt", name: "Kod", Alias = "Kód POU")]
        public long Kod {
            get;
            set;
        }
        
        [XmlElementAttribute("Nazev", Namespace = "urn:cz:isvs:ruian:schemas:PouIntTypy:v1")]
        [FieldInfoAttribute(new string[] {
                "Pou"}, fieldType: "String", name: "Nazev", Alias = "Název POU", Length = 48)]
        public string Nazev {
            get;
            set;
        }
        
        /// <summary>
        /// This is the raw flag as read from XML. It has no FieldInfoAttribute, so it reaches the
        /// dataset only through the Nespravny string below. An absent element leaves it null.
        /// </summary>
        [XmlElement(ElementName = "Nespravny", Namespace = "urn:cz:isvs:ruian:schemas:PouIntTypy:v1")]
        public System.Nullable<bool> PoiNespravny {
            get;
            set;
        }
        [XmlIgnore]
        [FieldInfoAttribute(new string[] {
                "Pou"}, "String", "Nespravny", Alias = "Příznak nesprávnosti", Length = 1)]
        public string Nespravny {
            // Maps the three states to one character to fit Length = 1. For example, null gives
            // null, true gives "1" and false gives "0".
            get {
                if (PoiNespravny == null) return null;
                if (PoiNespravny == true) return "1";
                return "0";
            }
        }
                
        [XmlElementAttribute("SpravniObecKod", Namespace = "urn:cz:isvs:ruian:schemas:PouIntTypy:v1")]
        [FieldInfoAttribute(new string[] {
                "Pou"}, fieldType: "LongInt", name: "SpravniObecKod", Alias = "Kód správní obce")]
        public System.Nullable<long> SpravniObecKod {
            get;
            set;
        }
        
        /// <summary>
        /// This wrapper holds the nested Orp element. Its Kod child is matched in the OrpIntTypy
        /// namespace, not in the PouIntTypy namespace used by the other children.
        /// </summary>
        [XmlElement(ElementName = "Orp", Namespace = "urn:cz:isvs:ruian:schemas:PouIntTypy:v1")]
        public PuiOrp PuiOrp {
            get;
            set;
        }
        [XmlIgnore]
        [ForeignKeyAttribute(typeof(OrpFeature))]
        [FieldInfoAttribute(new string[] {
                "Pou"}, "ShortInt", "Orp", Alias = "Nadřazená ORP")]
        public System.Nullable<int> Orp {
            // Returns null both when the Orp element is missing and when it is present without
            // Kod, so the two cases look the same downstream.
            get {
                if (this.PuiOrp != null) { 
                    return this.PuiOrp.OpiKod;
                }
                return null;
            }
        }

        [XmlElementAttribute("PlatiOd", Namespace = "urn:cz:isvs:ruian:schemas:PouIntTypy:v1")]
        [FieldInfoAttribute(new string[] {
                "Pou"}, fieldType: "Date", name: "PlatiOd", Alias = "Začátek platnosti")]
        public System.Nullable<System.DateTime> PlatiOd {
            get;
            set;
        }
        
        [XmlElementAttribute("PlatiDo", Namespace = "urn:cz:isvs:ruian:schemas:PouIntTypy:v1")]
        [FieldInfoAttribute(new string[] {
                "Pou"}, fieldType: "Date", name: "PlatiDo", Alias ="Konec platnosti")]
        public System.Nullable<System.DateTime> PlatiDo {
            get;
            set;
        }

        [XmlElementAttribute("IdTransakce", Namespace = "urn:cz:isvs:ruian:schemas:PouIntTypy:v1")]
        [FieldInfoAttribute(new string[] {
                "Pou"}, "Double", "IdTransakce", Alias = "ID transakce v RÚIAN")]
        public System.Nullable<long> IdTransakce {
            get;
            set;
        }
        
        [XmlElementAttribute("GlobalniIdNavrhuZmeny", Namespace = "urn:cz:isvs:ruian:schemas:PouIntTypy:v1")]
        [FieldInfoAttribute(new string[] {
                "Pou"}, "Double", "GlobalniIdNavrhuZmeny", Alias = "ID návrhu změny v ISÚI")]
        public System.Nullable<long> GlobalniIdNavrhuZmeny {
            get;
            set;
        }
        
        [XmlElementAttribute("DatumVzniku", Namespace = "urn:cz:isvs:ruian:schemas:PouIntTypy:v1")]
        [FieldInfoAttribute(new string[] {
                "Pou"}, fieldType: "Date", name: "DatumVzniku", Alias = "Datum vzniku prvku")]
        public System.Nullable<System.DateTime> DatumVzniku {
            get;
            set;
        }
        
        [XmlElement(ElementName = "Geometrie", Namespace = "urn:cz:isvs:ruian:schemas:PouIntTypy:v1")]
        public PuiGeometrie PuiGeometrie {
            get;
            set;
        }

        [XmlIgnore]
        [FieldInfoAttribute(new string[] {
                "Pou"}, "Geometry", "OriginalniHranice")]
        public Gml.MultiSurfaceType OriginalniHranice
        {
            // Both wrapper levels are checked because either the Geometrie or the
            // OriginalniHranice element may be absent. The MultiSurface returned can still be null
            // if that child is missing.
            get
            {
                if (this.PuiGeometrie != null && this.PuiGeometrie.HraniceOrig != null)
                { 
                    return this.PuiGeometrie.HraniceOrig.MultiSurface;
                }
                return null;
            }
        }
    }
}
