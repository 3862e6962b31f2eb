/*
 * Holds the XML namespace URI of the ParcelaIntTypy schema.
 */
namespace RALRARIX.VFR.Xml2DotNet.Ad
{
    public static class PaiParcelaTyp
    {
        public const string ns = "urn:cz:isvs:ruian:schemas:ParcelaIntTypy:v1";
    }
}
