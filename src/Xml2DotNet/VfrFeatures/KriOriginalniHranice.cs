/*
 * Wraps the GML 3.2 MultiSurface inside a region's original-boundary element; KrajFeature returns
 * it as the output geometry.
 */
namespace RALRARIX.Xml2DotNet.VfrFeatures
{
    using System.Xml.Serialization;
    using RALRARIX.Xml2DotNet.Gml;

    public class KriOriginalniHranice
    {
        [XmlElement(ElementName = "MultiSurface", Namespace = "http://www.opengis.net/gml/3.2")]
        public MultiSurfaceType MultiSurface { get; set; }
    }
}
