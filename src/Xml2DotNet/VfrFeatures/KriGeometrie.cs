/*
 * Holds a region's parsed geometry element, whose original-boundary child
 * KrajFeature.OriginalniHranice reads.
 */
namespace RALRARIX.Xml2DotNet.VfrFeatures
{
    using System.Runtime.CompilerServices;
    using System.Xml.Serialization;

    public class KriGeometrie
    {
        [XmlElement(ElementName = "OriginalniHranice", Namespace = "urn:cz:isvs:ruian:schemas:KrajIntTypy:v1", IsNullable = true)]
        public KriOriginalniHranice HraniceOrig { get; set; }
    }
}
