/*
 * Maps a VO element to a record for the single VolebniOkrsek output dataset. Its root is matched
 * in the SpecialniVymennyFormatTypy namespace, while all its children use VOIntTypy. A record can
 * reference a Momc and an Obec through separate wrappers, and each XmlIgnore getter returns the
 * wrapped code or null. The geometry getter walks Geometrie down to the boundary MultiSurface, and
 * the wrapper classes are defined at the end of the file.
 */
namespace RALRARIX.Xml2DotNet.VfrFeatures
{
    using RALRARIX.GdbFeature;
    using RALRARIX.GdbFeature.Attributes;
    using System;
    using System.Xml.Serialization;
    
    
    /// <summary>
    /// The XML element is named VO, while the dataset is named VolebniOkrsek. The
    /// FieldInfoAttribute arrays below refer to the dataset name, not the element name.
    /// </summary>
    [XmlRootAttribute(ElementName = "VO", Namespace = "urn:cz:isvs:ruian:schemas:SpecialniVymennyFormatTypy:v1")]
    [OutDatasetAttribute("VolebniOkrsek", typeof(Gml.MultiSurfaceType), DatasetAliasName = "Volební okrsek")]
    [FeatureNameAttribute("VO", "VO")]
    public class VolebniOkrsekFeature: BaseFeature {

        /// <summary>
        /// Kod is a non-nullable long, so input without Kod deserializes to 0.
        /// </summary>
        [PrimaryKeyAttribute()]
        [XmlElementAttribute("Kod", Namespace = "urn:cz:isvs:ruian:schemas:VOIntTypy:v1")]
        [FieldInfoAttribute(new string[] {
                "VolebniOkrsek"}, fieldType: "LongInt", name: "Kod", Alias = "Kód volebního okrsku")]
        public long Kod {
            get;
            set;
        }
        
        /// <summary>
        /// Cislo is nullable, so an absent element leaves it null rather than 0.
        /// </summary>
        [XmlElement(ElementName = "Cislo", Namespace = "urn:cz:isvs:ruian:schemas:VOIntTypy:v1")]
        [FieldInfoAttribute(new string[] {
                "VolebniOkrsek"}, fieldType: "LongInt", name: "Cislo", Alias = "Číslo volebního okrsku unikátní v rámci obce nebo MOMC")]
        public Nullable<int> Cislo {
            get;
            set;
        }

        /// <summary>
        /// This is the raw flag from XML. It is written out only through the Nespravny string.
        /// </summary>
        [XmlElement(ElementName = "Nespravny", Namespace = "urn:cz:isvs:ruian:schemas:VOIntTypy:v1")]
        public System.Nullable<bool> VoiNespravny {
            get;
            set;
        }
        [XmlIgnore]
        [FieldInfoAttribute(new string[] {
                "VolebniOkrsek"}, "String", "Nespravny", Alias = "Příznak nesprávnosti", Length = 1)]
        public string Nespravny { 
            // Maps the flag to a single character to fit Length = 1. For example, null gives null,
            // true gives "1" and false gives "0".
            get{
                if (VoiNespravny == null) return null;
                if (VoiNespravny == true) return "1";
                return "0";
            }
        }

        [XmlElement(ElementName = "PlatiOd", Namespace = "urn:cz:isvs:ruian:schemas:VOIntTypy:v1")]
        [FieldInfoAttribute(new string[] {
                "VolebniOkrsek"}, fieldType: "Date", name: "PlatiOd", Alias = "Začátek platnosti")]
        public System.Nullable<System.DateTime> PlatiOd {
            get;
            set;
        }
        
        [XmlElementAttribute("PlatiDo", Namespace = "urn:cz:isvs:ruian:schemas:VOIntTypy:v1")]
        [FieldInfoAttribute(new string[] {
                "VolebniOkrsek"}, fieldType: "Date", name: "PlatiDo", Alias = "Konec platnosti")]
        public System.Nullable<System.DateTime> PlatiDo {
            get;
            set;
        }
        
        [XmlElementAttribute("IdTransakce", Namespace = "urn:cz:isvs:ruian:schemas:VOIntTypy:v1")]
        [FieldInfoAttribute(new string[] {
                "VolebniOkrsek"}, "Double", "IdTransakce", Alias = "ID transakce v RÚIAN")]
        public System.Nullable<long> IdTransakce {
            get;
            set;
        }
        
        [XmlElementAttribute("GlobalniIdNavrhuZmeny", Namespace = "urn:cz:isvs:ruian:schemas:VOIntTypy:v1")]
        [FieldInfoAttribute(new string[] {
                "VolebniOkrsek"}, "Double", "GlobalniIdNavrhuZmeny", Alias = "ID návrhu změny v ISÚI")]
        public System.Nullable<long> GlobalniIdNavrhuZmeny {
            get;
            set;
        }
        
        /// <summary>
        /// This wrapper holds the nested Momc element. The Kod inside it is matched in the
        /// MomcIntTypy namespace.
        /// </summary>
        [XmlElement(ElementName = "Momc", Namespace = "urn:cz:isvs:ruian:schemas:VOIntTypy:v1")]
        public VoiMomc VoiMomc {
            get;
            set;
        }
        [XmlIgnore]
        [ForeignKeyAttribute(typeof(MomcFeature))]
        [FieldInfoAttribute(new string[] {
                "VolebniOkrsek"}, "LongInt", "Momc", Alias = "Nadřazený MOMC")]
        public System.Nullable<int> Momc {
            // Returns null when Momc or its Kod is absent. This value is independent of Obec, so a
            // record may carry either code, both or neither.
            get {
                if (this.VoiMomc != null) { 
                    return this.VoiMomc.MciKod;
                }
                return null;
            }
        }
        
        /// <summary>
        /// This wrapper holds the nested Obec element. The Kod inside it is matched in the
        /// ObecIntTypy namespace.
        /// </summary>
        [XmlElement(ElementName = "Obec", Namespace = "urn:cz:isvs:ruian:schemas:VOIntTypy:v1")]
        public VoiObec VoiObec {
            get;
            set;
        }
        [XmlIgnore]
        [ForeignKeyAttribute(typeof(ObecFeature))]
        [FieldInfoAttribute(new string[] {
                "VolebniOkrsek"}, "LongInt", "Obec", Alias = "Nadřazená obec")]
        public System.Nullable<int> Obec {
            // Returns null when Obec is missing or has no Kod child.
            get {
                if (this.VoiObec != null)
                {
                    return this.VoiObec.ObiKod;
                }
                return null;
            }
        }
        
        [XmlElementAttribute("Geometrie", Namespace = "urn:cz:isvs:ruian:schemas:VOIntTypy:v1")]
        public VoiGeometrie VoiGeometrie {
            get;
            set;
        }
        [XmlIgnore]
        [FieldInfoAttribute(new string[] {
                "VolebniOkrsek"}, "Geometry", "OriginalniHranice")]
        public Gml.MultiSurfaceType OriginalniHranice
        {
            get
            {
                // Checks both wrapper levels, since Geometrie or OriginalniHranice may be absent.
                // The returned MultiSurface may itself be null.
                if (this.VoiGeometrie != null && this.VoiGeometrie.HraniceOrig != null)
                { 
                    return this.VoiGeometrie.HraniceOrig.MultiSurface;
                }
                return null;
            }
        }
    }
    
    public class VoiGeometrie {
        
        /// <summary>
        /// With IsNullable, an xsi:nil OriginalniHranice deserializes to null instead of to an
        /// empty wrapper.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("OriginalniHranice", Namespace="urn:cz:isvs:ruian:schemas:VOIntTypy:v1", IsNullable=true)]
        public VoiOriginalniHranice HraniceOrig {
            get;
            set;
        }
    }
    
    public class VoiOriginalniHranice {
        
        /// <summary>
        /// MultiSurface is matched in the GML 3.2 namespace, not in VOIntTypy.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("MultiSurface", Namespace="http://www.opengis.net/gml/3.2")]
        public RALRARIX.Xml2DotNet.Gml.MultiSurfaceType MultiSurface {
            get;
            set;
        }
    }
    
    public class VoiMomc {
        
        /// <summary>
        /// Only the Kod child is read. As a nullable int, it stays null when Kod is absent, and
        /// that null flows through Momc.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("Kod", Namespace="urn:cz:isvs:ruian:schemas:MomcIntTypy:v1")]
        public System.Nullable<int> MciKod {
            get;
            set;
        }
    }
    
    public class VoiObec {
        
        /// <summary>
        /// This Kod stays null when absent, and that null is what Obec returns.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("Kod", Namespace="urn:cz:isvs:ruian:schemas:ObecIntTypy:v1")]
        public System.Nullable<int> ObiKod {
            get;
            set;
        }
    }
}
