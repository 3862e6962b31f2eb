/*
 * Carries the Vusc code nested in another element, read in its own schema namespace; it is null
 * when absent.
 */
namespace RALRARIX.Xml2DotNet.VfrFeatures
{
    using System.Xml.Serialization;

    public class OpiVusc
    {
        [XmlElement(ElementName = "Kod", Namespace = "urn:cz:isvs:ruian:schemas:VuscIntTypy:v1")]
        public int? VciKod { get; set; }
    }
}
