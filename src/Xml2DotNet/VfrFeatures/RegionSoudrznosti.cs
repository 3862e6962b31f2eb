/*
 * Maps a RegionSoudrznosti element to a record for the single RegionSoudrznosti output dataset.
 * Its wrapper types RsiStat, RsiGeometrie and RsiOriginalniHranice are defined at the end of this
 * file. XmlSerializer fills the settable properties. The XmlIgnore getters then flatten them: the
 * nullable flag becomes a one-character code, the parent state code is taken out of the Stat
 * wrapper, and Geometrie is walked down to the boundary MultiSurface. Each getter yields null
 * where a link is absent.
 */
namespace RALRARIX.Xml2DotNet.VfrFeatures
{
    using RALRARIX.GdbFeature;
    using System;
    using System.Xml.Serialization;
    
    /// <summary>
    /// The dataset name here is the string that every FieldInfoAttribute in this class lists as its
    /// target.
    /// </summary>
    [XmlRootAttribute(ElementName = "RegionSoudrznosti", Namespace = "urn:cz:isvs:ruian:schemas:VymennyFormatTypy:v1")]
    [RALRARIX.GdbFeature.Attributes.OutDatasetAttribute("RegionSoudrznosti", typeof(Gml.MultiSurfaceType), DatasetAliasName = "Region soudržnosti")]
    [RALRARIX.GdbFeature.Attributes.FeatureNameAttribute("RegionSoudrznosti", "RS")]
    public class RegionSoudrznostiFeature: BaseFeature {
        
        /// <summary>
        /// Kod is a non-nullable long, so input without a Kod element deserializes to 0.
        /// </summary>
        [RALRARIX.GdbFeature.Attributes.PrimaryKeyAttribute()]
        [XmlElementAttribute("Kod", Namespace = "urn:cz:isvs:ruian:schemas:RegSouIntiTypy:v1")]
        [RALRARIX.GdbFeature.Attributes.FieldInfoAttribute(new string[] {
                "RegionSoudrznosti"}, fieldType: "LongInt", name: "Kod", Alias = "Kód regionu soudržnosti")]
        public long Kod {
            get;
            set;
        }

        [XmlElementAttribute("Nazev", Namespace = "urn:cz:isvs:ruian:schemas:RegSouIntiTypy:v1")]
        [RALRARIX.GdbFeature.Attributes.FieldInfoAttribute(new string[] {
                "RegionSoudrznosti"}, fieldType: "String", name: "Nazev", Alias = "Název regionu soudržnosti", Length = 48)]
        public string Nazev {
            get;
            set;
        }

        /// <summary>
        /// This is the raw flag from XML. It is exposed to the dataset only through the Nespravny
        /// string, and an absent element leaves it null.
        /// </summary>
        [XmlElement(ElementName = "Nespravny", Namespace = "urn:cz:isvs:ruian:schemas:RegSouIntiTypy:v1")]
        public System.Nullable<bool> RsiNespravny{
            get;
            set;
        }
        [XmlIgnore]
        [RALRARIX.GdbFeature.Attributes.FieldInfoAttribute(new string[] {
                "RegionSoudrznosti"}, "String", "Nespravny", Alias = "Příznak nesprávnosti", Length = 1)]
        public string Nespravny {
            // Produces a single character to match Length = 1. For example, null gives null, true
            // gives "1" and false gives "0".
            get {
                if (RsiNespravny == null) return null;
                if (RsiNespravny == true) return "1";
                return "0";
            }
        }

        /// <summary>
        /// This wrapper holds the nested Stat element. The Kod inside it is matched in the
        /// StatIntTypy namespace.
        /// </summary>
        [XmlElement(ElementName = "Stat", Namespace = "urn:cz:isvs:ruian:schemas:RegSouIntiTypy:v1")]
        public RsiStat RsiStat {
            get;
            set;
        }
        [XmlIgnore]
        [RALRARIX.GdbFeature.Attributes.ForeignKeyAttribute(typeof(StatFeature))]
        [RALRARIX.GdbFeature.Attributes.FieldInfoAttribute(new string[] {
                "RegionSoudrznosti"}, "ShortInt", "Stat", Alias = "Nadřazený stát")]
        public System.Nullable<int> Stat {
            // Returns null both when Stat is absent and when Stat has no Kod child.
            get {
                if (this.RsiStat != null)
                {
                    return this.RsiStat.StiKod;
                }
                return null;
            }
        }

        [XmlElementAttribute("PlatiOd", Namespace = "urn:cz:isvs:ruian:schemas:RegSouIntiTypy:v1")]
        [RALRARIX.GdbFeature.Attributes.FieldInfoAttribute(new string[] {
                "RegionSoudrznosti"}, fieldType: "Date", name: "PlatiOd", Alias = "Začátek platnosti")]
        public System.Nullable<System.DateTime> PlatiOd {
            get;
            set;
        }
        
        [XmlElementAttribute("PlatiDo", Namespace = "urn:cz:isvs:ruian:schemas:RegSouIntiTypy:v1")]
        [RALRARIX.GdbFeature.Attributes.FieldInfoAttribute(new string[] {
                "RegionSoudrznosti"}, fieldType: "Date", name: "PlatiDo", Alias = "Konec platnosti")]
        public System.Nullable<System.DateTime> PlatiDo {
            get;
            set;
        }

        [XmlElementAttribute("IdTransakce", Namespace = "urn:cz:isvs:ruian:schemas:RegSouIntiTypy:v1")]
        [RALRARIX.GdbFeature.Attributes.FieldInfoAttribute(new string[] {
                "RegionSoudrznosti"}, "Double", "IdTransakce", Alias = "ID transakce v RÚIAN")]
        public System.Nullable<long> IdTransakce {
            get;
            set;
        }

        [XmlElementAttribute("GlobalniIdNavrhuZmeny", Namespace = "urn:cz:isvs:ruian:schemas:RegSouIntiTypy:v1")]
        [RALRARIX.GdbFeature.Attributes.FieldInfoAttribute(new string[] {
                "RegionSoudrznosti"}, "Double", "GlobalniIdNavrhuZmeny", Alias = "ID návrhu změny v ISÚI")]
        public System.Nullable<long> GlobalniIdNavrhuZmeny {
            get;
            set;
        }

        /// <summary>
        /// The value is taken as text exactly as it appears in the XML. Length = 6 is declared
        /// here, but this class does not trim or check the value against it.
        /// </summary>
        [XmlElement(ElementName = "NutsLau", Namespace = "urn:cz:isvs:ruian:schemas:RegSouIntiTypy:v1")]
        [RALRARIX.GdbFeature.Attributes.FieldInfoAttribute(new string[] {
                "RegionSoudrznosti"}, fieldType: "String", name: "NutsLau", Alias = "Kód územního celku v NUTS/LAU", Length = 6)]
        public string NutsLau {
            get;
            set;
        }

        [XmlElementAttribute("DatumVzniku", Namespace = "urn:cz:isvs:ruian:schemas:RegSouIntiTypy:v1")]
        [RALRARIX.GdbFeature.Attributes.FieldInfoAttribute(new string[] {
                "RegionSoudrznosti"}, fieldType: "Date", name: "DatumVzniku", Alias = "Datum vzniku prvku")]
        public System.Nullable<System.DateTime> DatumVzniku {
            get;
            set;
        }

        [XmlElement(ElementName = "Geometrie", Namespace = "urn:cz:isvs:ruian:schemas:RegSouIntiTypy:v1")]
        public RsiGeometrie RsiGeometrie {
            get;
            set;
        }
        [XmlIgnore]
        [RALRARIX.GdbFeature.Attributes.FieldInfoAttribute(new string[] {
                "RegionSoudrznosti"}, "Geometry", "OriginalniHranice")]
        public Gml.MultiSurfaceType OriginalniHranice
        {
            // Checks both wrapper levels before reaching the boundary. The MultiSurface itself may
            // still be null if that element was omitted.
            get
            {
                if (this.RsiGeometrie != null && this.RsiGeometrie.HraniceOrig != null)
                { 
                    return this.RsiGeometrie.HraniceOrig.MultiSurface;
                }
                return null;
            }
        }
    }

    /// <summary>
    /// Only the Kod child is read. Because it is a nullable int, a Stat element without Kod passes
    /// null through to Stat.
    /// </summary>
    public class RsiStat {
        
        [System.Xml.Serialization.XmlElementAttribute("Kod", Namespace="urn:cz:isvs:ruian:schemas:StatIntTypy:v1")]
        public System.Nullable<int> StiKod {
            get;
            set;
        }
    }
    
    public class RsiGeometrie {
        
        /// <summary>
        /// With IsNullable, an xsi:nil OriginalniHranice deserializes to null instead of to an
        /// empty object.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("OriginalniHranice", Namespace="urn:cz:isvs:ruian:schemas:RegSouIntiTypy:v1", IsNullable=true)]
        public RALRARIX.Xml2DotNet.VfrFeatures.RsiOriginalniHranice HraniceOrig {
            get;
            set;
        }
    }
    
    /// <summary>
    /// MultiSurface is matched in the GML 3.2 namespace, not the RegSouIntiTypy namespace of the
    /// surrounding elements.
    /// </summary>
    public class RsiOriginalniHranice {
        
        [System.Xml.Serialization.XmlElementAttribute("MultiSurface", Namespace="http://www.opengis.net/gml/3.2")]
        public RALRARIX.Xml2DotNet.Gml.MultiSurfaceType MultiSurface {
            get;
            set;
        }
    }
   
}
