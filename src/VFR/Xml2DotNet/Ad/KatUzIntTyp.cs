/*
 * Holds the XML namespace URI of the KatUzIntTypy schema.
 */
namespace RALRARIX.VFR.Xml2DotNet.Ad
{
    public static class KatUzIntTyp
    {
        public const string ns = "urn:cz:isvs:ruian:schemas:KatUzIntTypy:v1";
    }
}
