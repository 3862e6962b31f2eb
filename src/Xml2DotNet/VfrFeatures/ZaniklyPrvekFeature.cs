/*
 * Reads a ZaniklyPrvek element with its TypPrvkuKod and PrvekId through XmlSerializer. It carries
 * no OutDataset or FieldInfo attributes, and a missing PrvekId reads as 0.
 */
using System.Xml.Serialization;

namespace RALRARIX.Xml2DotNet.VfrFeatures
{
    [XmlRoot(ElementName = "ZaniklyPrvek", Namespace = "urn:cz:isvs:ruian:schemas:VymennyFormatTypy:v1")]
    public class ZaniklyPrvekFeature : GdbFeature.BaseFeature
    {
        [XmlElement(ElementName = "TypPrvkuKod", Namespace = "urn:cz:isvs:ruian:schemas:VymennyFormatTypy:v1")]
        public string TypPrvkuKod
        { get; set; }
        [XmlElement(ElementName = "PrvekId", Namespace = "urn:cz:isvs:ruian:schemas:VymennyFormatTypy:v1")]
        public long PrvekId
        { get; set; }
    }


}
