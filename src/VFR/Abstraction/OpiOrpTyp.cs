/*
 * Holds the XML namespace URI of the OrpIntTypy schema.
 */
namespace RALRARIX.VFR.Abstraction
{
    public static class OpiOrpTyp
    {
        public const string ns = "urn:cz:isvs:ruian:schemas:OrpIntTypy:v1";
    }
}
