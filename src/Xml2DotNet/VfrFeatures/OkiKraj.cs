/*
 * Carries a region code nested in another element, read in the region schema namespace; it is null
 * when absent.
 */
namespace RALRARIX.Xml2DotNet.VfrFeatures
{
    using System.Xml.Serialization;

    public class OkiKraj
    {
        [XmlElement(ElementName = "Kod", Namespace = "urn:cz:isvs:ruian:schemas:KrajIntTypy:v1")]
        public int? KriKod { get; set; }
    }
}
