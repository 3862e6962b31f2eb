/*
 * Carries the parent state code nested in a region element, read in the state schema namespace.
 */
namespace RALRARIX.Xml2DotNet.VfrFeatures
{
    using System.Xml.Serialization;

    public class KriStat
    {
        [XmlElement(ElementName="Kod", Namespace="urn:cz:isvs:ruian:schemas:StatIntTypy:v1")]
        public int? StiKod { get; set; }
    }
}
