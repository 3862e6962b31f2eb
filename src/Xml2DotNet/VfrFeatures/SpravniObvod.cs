/*
 * Maps a SpravniObvod element to records for two output datasets declared on the class: a boundary
 * polygon dataset and a definition point dataset. Most fields list both dataset names and so
 * appear in both. DefinicniBod is listed only for the point dataset and OriginalniHranice only for
 * the polygon one, yet both come from the same deserialized SpiGeometrie object. The XmlIgnore
 * getters flatten the nullable flag, the parent Obec wrapper and the two geometry branches,
 * returning null where any link is absent. The wrapper classes are defined at the end of this
 * file.
 */
namespace RALRARIX.Xml2DotNet.VfrFeatures
{
    using RALRARIX.GdbFeature;
    using RALRARIX.GdbFeature.Attributes;
    using System;
    using System.Xml.Serialization;
    
    /// <summary>
    /// There are two OutDatasetAttribute entries, each with its own geometry type. The first
    /// argument of each is the name that the FieldInfoAttribute arrays below refer to.
    /// </summary>
    [XmlRootAttribute(ElementName = "SpravniObvod", Namespace = "urn:cz:isvs:ruian:schemas:VymennyFormatTypy:v1")]
    [OutDatasetAttribute("SpravniObvod", typeof(Gml.MultiSurfaceType), DatasetAliasName = "Správní obvod v hlavním městě Praze")]
    [OutDatasetAttribute("SpravniObvodDefinicniBod", typeof(Gml.PointType), DatasetAliasName = "Definiční bod správního obvodu v hlavním městě Praze")]
    [FeatureNameAttribute("SpravniObvod", "SP")]
    public class SpravniObvodFeature: BaseFeature {
        
        /// <summary>
        /// Kod is declared as a non-nullable int here, so a record without a Kod element
        /// deserializes to 0.
        /// </summary>
        [PrimaryKeyAttribute()]
        [XmlElementAttribute("Kod", Namespace = "urn:cz:isvs:ruian:schemas:SpravObvIntTypy:v1")]
        [FieldInfoAttribute(new string[] {
                "SpravniObvodDefinicniBod",
                "SpravniObvod"}, fieldType: "ShortInt", name: "Kod", Alias = "Kód správního obvodu")]
        public int Kod {
            get;
            set;
        }
        
        [XmlElement(ElementName = "Nazev", Namespace = "urn:cz:isvs:ruian:schemas:SpravObvIntTypy:v1")]
        [FieldInfoAttribute(new string[] {
                "SpravniObvodDefinicniBod",
                "SpravniObvod"}, fieldType: "String", name: "Nazev", Alias = "Název správního obvodu", Length = 48)]
        public string Nazev {
            get;
            set;
        }
        
        /// <summary>
        /// This is the raw flag from XML. It is written out only through the Nespravny string, and
        /// an absent element leaves it null.
        /// </summary>
        [XmlElement(ElementName = "Nespravny", Namespace = "urn:cz:isvs:ruian:schemas:SpravObvIntTypy:v1")]
        public System.Nullable<bool> SpiNespravny {
            get;
            set;
        }
        [XmlIgnore]
        [FieldInfoAttribute(new string[] {
                "SpravniObvodDefinicniBod",
                "SpravniObvod"}, "String", "Nespravny", Alias = "Příznak nesprávnosti", Length = 1)]
        public string Nespravny {
            // Produces the one-character value shared by both datasets. For example, null gives
            // null, true gives "1" and false gives "0".
            get {
                if (SpiNespravny == null) return null;
                if (SpiNespravny == true) return "1";
                return "0";
            }
        }

        /// <summary>
        /// Unlike Obec, this code is read directly from its own element rather than through a
        /// wrapper, so an absent element simply leaves it null.
        /// </summary>
        [XmlElementAttribute("SpravniMomcKod", Namespace = "urn:cz:isvs:ruian:schemas:SpravObvIntTypy:v1")]
        [FieldInfoAttribute(new string[] {
                "SpravniObvodDefinicniBod",
                "SpravniObvod"}, fieldType: "LongInt", name: "SpravniMomcKod", Alias = "Kód správní MOMC")]
        [ForeignKeyAttribute(typeof(MomcFeature))]
        public System.Nullable<int> SpravniMomcKod {
            get;
            set;
        }
        
        /// <summary>
        /// This wrapper holds the nested Obec element. Its Kod is matched in the ObecIntTypy
        /// namespace.
        /// </summary>
        [XmlElement(ElementName = "Obec", Namespace = "urn:cz:isvs:ruian:schemas:SpravObvIntTypy:v1")]
        public SpiObec SpiObec {
            get;
            set;
        }
        [XmlIgnore]
        [ForeignKeyAttribute(typeof(ObecFeature))]
        [FieldInfoAttribute(new string[] {
                "SpravniObvodDefinicniBod",
                "SpravniObvod"}, "LongInt", "Obec", Alias = "Nadřazená obec")]
        public System.Nullable<int> Obec {
            // Returns null when the Obec element is missing or when it carries no Kod child.
            get {
                if (this.SpiObec != null) { 
                    return this.SpiObec.ObiKod;
                }
                return null;
            }
        }

        [XmlElementAttribute("PlatiOd", Namespace = "urn:cz:isvs:ruian:schemas:SpravObvIntTypy:v1")]
        [FieldInfoAttribute(new string[] {
                "SpravniObvodDefinicniBod",
                "SpravniObvod"}, fieldType: "Date", name: "PlatiOd", Alias = "Začátek platnosti")]
        public System.Nullable<System.DateTime> PlatiOd {
            get;
            set;
        }

        [XmlElementAttribute("PlatiDo", Namespace = "urn:cz:isvs:ruian:schemas:SpravObvIntTypy:v1")]
        [FieldInfoAttribute(new string[] {
                "SpravniObvodDefinicniBod",
                "SpravniObvod"}, fieldType: "Date", name: "PlatiDo", Alias = "Konec platnosti")]
        public System.Nullable<System.DateTime> PlatiDo {
            get;
            set;
        }

        [XmlElementAttribute("IdTransakce", Namespace = "urn:cz:isvs:ruian:schemas:SpravObvIntTypy:v1")]
        [FieldInfoAttribute(new string[] {
                "SpravniObvodDefinicniBod",
                "SpravniObvod"}, "Double", "IdTransakce", Alias = "ID transakce v RÚIAN")]
        public System.Nullable<long> IdTransakce {
            get;
            set;
        }
        
        [XmlElementAttribute("GlobalniIdNavrhuZmeny", Namespace = "urn:cz:isvs:ruian:schemas:SpravObvIntTypy:v1")]
        [FieldInfoAttribute(new string[] {
                "SpravniObvodDefinicniBod",
                "SpravniObvod"}, "Double", "GlobalniIdNavrhuZmeny", Alias = "ID návrhu změny v ISÚI")]
        public System.Nullable<long> GlobalniIdNavrhuZmeny {
            get;
            set;
        }
        
        [XmlElementAttribute("DatumVzniku", Namespace = "urn:cz:isvs:ruian:schemas:SpravObvIntTypy:v1")]
        [FieldInfoAttribute(new string[] {
                "SpravniObvodDefinicniBod",
                "SpravniObvod"}, fieldType: "Date", name: "DatumVzniku", Alias = "Datum vzniku prvku")]
        public System.Nullable<System.DateTime> DatumVzniku {
            get;
            set;
        }
        
        [XmlElement(ElementName = "Geometrie", Namespace = "urn:cz:isvs:ruian:schemas:SpravObvIntTypy:v1")]
        public SpiGeometrie SpiGeometrie {
            get;
            set;
        }
        [XmlIgnore]
        [FieldInfoAttribute(new string[] {
                "SpravniObvodDefinicniBod"}, "Geometry", "DefinicniBod")]
        public Gml.PointType DefinicniBod {
            // Listed only for the point dataset. Returns null if Geometrie or DefinicniBod is
            // absent, and the Point itself may also be null.
            get {
                if (this.SpiGeometrie != null && this.SpiGeometrie.DefBod != null) { 
                    return this.SpiGeometrie.DefBod.Point;
                }
                return null;
            }
        }
        [XmlIgnore]
        [FieldInfoAttribute(new string[] {
                "SpravniObvod"}, "Geometry", "OriginalniHranice")]
        public Gml.MultiSurfaceType OriginalniHranice
        {
            // Listed only for the polygon dataset. It reads the HraniceOrig branch of the same
            // SpiGeometrie that DefinicniBod uses, so either geometry can be present without the
            // other.
            get
            {
                if (this.SpiGeometrie != null && this.SpiGeometrie.HraniceOrig != null)
                { 
                    return this.SpiGeometrie.HraniceOrig.MultiSurface;
                }
                return null;
            }
        }
    }
    
    /// <summary>
    /// Holds both geometries of one record. Either child may be missing independently, which is why
    /// each getter above checks its own branch.
    /// </summary>
    public class SpiGeometrie {
        
        [System.Xml.Serialization.XmlElementAttribute("DefinicniBod", Namespace="urn:cz:isvs:ruian:schemas:SpravObvIntTypy:v1")]
        public SpiDefinicniBod DefBod {
            get;
            set;
        }
        
        /// <summary>
        /// Unlike the OriginalniHranice wrappers in the other feature files, this one does not set
        /// IsNullable.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("OriginalniHranice", Namespace="urn:cz:isvs:ruian:schemas:SpravObvIntTypy:v1")]
        public SpiOriginalniHranice HraniceOrig {
            get;
            set;
        }
    }
    
    /// <summary>
    /// Only the Kod child of Obec is read. As a nullable int, it stays null when Kod is absent.
    /// </summary>
    public class SpiObec {
        
        [System.Xml.Serialization.XmlElementAttribute("Kod", Namespace="urn:cz:isvs:ruian:schemas:ObecIntTypy:v1")]
        public System.Nullable<int> ObiKod {
            get;
            set;
        }
    }
    
    public class SpiDefinicniBod {
        
        /// <summary>
        /// Point is matched in the GML 3.2 namespace rather than in SpravObvIntTypy.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("Point", Namespace="http://www.opengis.net/gml/3.2")]
        public RALRARIX.Xml2DotNet.Gml.PointType Point {
            get;
            set;
        }
    }
    
    public class SpiOriginalniHranice {
        
        [System.Xml.Serialization.XmlElementAttribute("MultiSurface", Namespace="http://www.opengis.net/gml/3.2")]
        public RALRARIX.Xml2DotNet.Gml.MultiSurfaceType MultiSurface {
            get;
            set;
        }
    }
}
