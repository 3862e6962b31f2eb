/*
 * XML namespace URIs of the VFR exchange-format types and GML 3.2.
 */
namespace RALRARIX.VFR.Abstraction
{
    public static class MainNamespaces
    {
        public const string vfr = "urn:cz:isvs:ruian:schemas:VymennyFormatTypy:v1";
        public const string gml = "http://www.opengis.net/gml/3.2";
    }
}
