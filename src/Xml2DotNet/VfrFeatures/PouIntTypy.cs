/*
 * Holds the nested wrapper classes that XmlSerializer fills for the Orp and Geometrie children of
 * a Pou element. PouFeature reads through them to produce its flat Orp and OriginalniHranice
 * values. Each wrapper has one property, which stays null when its element is absent.
 */
namespace RALRARIX.Xml2DotNet.VfrFeatures
{
    using RALRARIX.GdbFeature;
    using RALRARIX.GdbFeature.Attributes;
    using System;
    using System.Xml.Serialization;
    
    
    public class PuiOrp {
        
        [System.Xml.Serialization.XmlElementAttribute("Kod", Namespace="urn:cz:isvs:ruian:schemas:OrpIntTypy:v1")]
        public System.Nullable<int> OpiKod {
            get;
            set;
        }
    }
    
    public class PuiGeometrie {
        
        /// <summary>
        /// With IsNullable, an xsi:nil OriginalniHranice element deserializes to null instead of to
        /// an empty wrapper.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("OriginalniHranice", Namespace="urn:cz:isvs:ruian:schemas:PouIntTypy:v1", IsNullable=true)]
        public RALRARIX.Xml2DotNet.VfrFeatures.PuiOriginalniHranice HraniceOrig {
            get;
            set;
        }
    }
    
    public class PuiOriginalniHranice {
        
        [System.Xml.Serialization.XmlElementAttribute("MultiSurface", Namespace="http://www.opengis.net/gml/3.2")]
        public RALRARIX.Xml2DotNet.Gml.MultiSurfaceType MultiSurface {
            get;
            set;
        }
    }
    
}
