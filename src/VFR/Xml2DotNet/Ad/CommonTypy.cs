/*
 * Holds the XML namespace URI of the CommonTypy schema.
 */
namespace RALRARIX.VFR.Xml2DotNet.Ad
{
    public static class CommonTypy
    {
        public const string ns = "urn:cz:isvs:ruian:schemas:CommonTypy:v1";
    }
}
