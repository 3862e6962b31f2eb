/*
 * Holds the namespace names used by exchange-format XML: the GML 3.2 namespace, URNs for the
 * general and special exchange-format types, the shared base and common types, and one URN per
 * element kind. XML namespace names compare as exact strings, so each value must match the
 * namespace the document declares character for character, including case and the trailing version
 * segment.
 */
namespace RALRARIX.Xml2DotNet.VfrNames
{
   public static class VfrXmlNamespaces
   {
       /// <summary>
       /// The GML namespace, which defines the Point, MultiCurve and MultiSurface types named in
       /// VfrXmlNames.
       /// </summary>
       public const string GmlNamespace = "http://www.opengis.net/gml/3.2";
       public const string VfNamespace = "urn:cz:isvs:ruian:schemas:VymennyFormatTypy:v1";
       public const string VfSpecialNamespace = "urn:cz:isvs:ruian:schemas:SpecialniVymennyFormatTypy:v1";
       /// <summary>
       /// Per-kind namespaces, each ending in the version segment v1, so a document declaring a
       /// different version segment will not match them.
       /// </summary>
       public const string AmiNamespace = "urn:cz:isvs:ruian:schemas:AdrMistoIntTypy:v1";
       public const string UliNamespace = "urn:cz:isvs:ruian:schemas:UliceIntTypy:v1";
       public const string PaiNamespace = "urn:cz:isvs:ruian:schemas:ParcelaIntTypy:v1";
       public const string KuiNamespace = "urn:cz:isvs:ruian:schemas:KatUzIntTypy:v1";
       public const string ComNamespace = "urn:cz:isvs:ruian:schemas:CommonTypy:v1";
       public const string ObiNamespace = "urn:cz:isvs:ruian:schemas:ObecIntTypy:v1";
       public const string SoiNamespace = "urn:cz:isvs:ruian:schemas:StavObjIntTypy:v1";
       public const string CoiNamespace = "urn:cz:isvs:ruian:schemas:CastObceIntTypy:v1";
       public const string MciNamespace = "urn:cz:isvs:ruian:schemas:MomcIntTypy:v1";
       public const string OkiNamespace = "urn:cz:isvs:ruian:schemas:OkresIntTypy:v1";
       public const string PuiNamespace = "urn:cz:isvs:ruian:schemas:PouIntTypy:v1";
       public const string OpiNamespace = "urn:cz:isvs:ruian:schemas:OrpIntTypy:v1";
       public const string VciNamespace = "urn:cz:isvs:ruian:schemas:VuscIntTypy:v1";
       public const string ZjiNamespace = "urn:cz:isvs:ruian:schemas:ZsjIntTypy:v1";
       public const string MpiNamespace = "urn:cz:isvs:ruian:schemas:MopIntTypy:v1";
       public const string BaseNamespace = "urn:cz:isvs:ruian:schemas:BaseTypy:v1";
       public const string SpiNamespace = "urn:cz:isvs:ruian:schemas:SpravObvIntTypy:v1";
       public const string RsiNamespace = "urn:cz:isvs:ruian:schemas:RegSouIntiTypy:v1";
       public const string StiNamespace = "urn:cz:isvs:ruian:schemas:StatIntTypy:v1";
       public const string VoiNamespace = "urn:cz:isvs:ruian:schemas:VOIntTypy:v1";

   }
}
