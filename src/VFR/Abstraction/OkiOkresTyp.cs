/*
 * Holds the XML namespace URI of the OkresIntTypy schema.
 */
namespace RALRARIX.VFR.Abstraction
{
    public static class OkiOkresTyp
    {
        public const string ns = "urn:cz:isvs:ruian:schemas:OkresIntTypy:v1";
    }
}
