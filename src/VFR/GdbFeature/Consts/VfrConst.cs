/*
 * Gathers the VFR schema namespace URIs and the GML 3.2 URI in one class.
 */
namespace RALRARIX.VFR.GdbFeature.Consts
{
    public static class VfrConst
    {
        /// <summary>
        /// NsVymennyFormat and NsGml repeat MainNamespaces.vfr and .gml, and NsCommon and
        /// NsParcelInt repeat CommonTypy.ns and PaiParcelaTyp.ns; the strings, not the classes,
        /// decide which XML elements match.
        /// </summary>
        public const string NsVymennyFormat = "urn:cz:isvs:ruian:schemas:VymennyFormatTypy:v1";
        public const string NsStavObjInt = "urn:cz:isvs:ruian:schemas:StavObjIntTypy:v1";
        public const string NsCommon = "urn:cz:isvs:ruian:schemas:CommonTypy:v1";
        public const string NsCastObceInt = "urn:cz:isvs:ruian:schemas:CastObceIntTypy:v1";
        public const string NsParcelInt = "urn:cz:isvs:ruian:schemas:ParcelaIntTypy:v1";
        public const string NsMomcInt = "urn:cz:isvs:ruian:schemas:MomcIntTypy:v1";
        public const string NsUliceInt = "urn:cz:isvs:ruian:schemas:UliceIntTypy:v1";
        public const string NsObecInt = "urn:cz:isvs:ruian:schemas:ObecIntTypy:v1";
        public const string NsGml = "http://www.opengis.net/gml/3.2";
    }
}
