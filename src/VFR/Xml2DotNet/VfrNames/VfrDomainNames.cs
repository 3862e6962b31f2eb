/*
 * Coded-value domain names. Each value repeats its identifier exactly, including the prefix, which
 * varies between CS_, CE_, CEM_ and SC_. FieldInfoAttribute.DomainName holds a plain string of
 * this form, so any comparison against these values depends on exact spelling and casing.
 */
namespace RALRARIX.VFR.Xml2DotNet.VfrNames
{
    public static class VfrDomainNames
    {
        public const string CS_DRUH_CISLOVANI_PARCEL = "CS_DRUH_CISLOVANI_PARCEL";
        public const string CE_DRUH_KONSTRUKCE = "CE_DRUH_KONSTRUKCE";
        public const string CE_PRIPOJENI_KANAL = "CE_PRIPOJENI_KANAL";
        public const string CE_PRIPOJENI_PLYNU = "CE_PRIPOJENI_PLYNU";
        public const string CE_PRIPOJENI_VODY = "CE_PRIPOJENI_VODY";
        public const string CE_VYBAVENI_VYTAHEM = "CE_VYBAVENI_VYTAHEM";
        public const string CE_ZPUSOB_VYTAPENI = "CE_ZPUSOB_VYTAPENI";
        public const string CEM_ZPUSOB_VYUZITI_OBJEKTU = "CEM_ZPUSOB_VYUZITI_OBJEKTU";
        public const string CS_TYP_STAVEBNIHO_OBJEKTU = "CS_TYP_STAVEBNIHO_OBJEKTU";
        public const string CE_CHARAKTER_ZSJ = "CE_CHARAKTER_ZSJ";
        public const string CS_STATUS_OBCE = "CS_STATUS_OBCE";
        public const string CS_CLENENI_SM_ROZSAH = "CS_CLENENI_SM_ROZSAH";
        public const string CS_CLENENI_SM_TYP = "CS_CLENENI_SM_TYP";
        public const string SC_D_POZEMKU = "SC_D_POZEMKU";
        public const string SC_ZP_VYUZITI_POZ = "SC_ZP_VYUZITI_POZ";
        /// <summary>
        /// These two entries switch to mixed case after the prefix, so they must be matched with
        /// exactly that casing.
        /// </summary>
        public const string CS_TypOchrany = "CS_TypOchrany";
        public const string CS_ZpusobOchrany = "CS_ZpusobOchrany";
        public const string ZDROJ_GEOMETRIE = "ZDROJ_GEOMETRIE";
    }
}
