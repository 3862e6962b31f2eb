/*
 * ASCII dataset names, one per constant. GdbFeatureHelper compares dataset names with ==, which is
 * ordinal and case-sensitive, so a value here equals an attribute's DatasetName or an
 * OutDatasetsNames entry only when the spelling is identical.
 */
namespace RALRARIX.VFR.Xml2DotNet.VfrNames
{
    public static class VfrDatasetNames
    {
        public const string ADRESNIMISTO = "AdresniMisto";
        public const string OBEC = "Obec";
        public const string PARCELADEFINICNIBOD = "ParcelaDefinicniBod";
        public const string PARCELA = "Parcela";
        public const string STAVEBNIOBJEKT = "StavebniObjekt";
        public const string STAVEBNIOBJEKTDEFINICNIBOD = "StavebniObjektDefinicniBod";
        public const string ULICE = "Ulice";
        public const string BONITOVANEDILY = "BonitovaneDily";
        public const string DETAILNITEA = "DetailniTEA";
        public const string ZPUSOBYOCHRANY = "ZpusobyOchrany";
        public const string ZPUSOBYOCHRANYPOZEMKU = "ZpusobyOchranyPozemku";

        public const string KATASTRALNIUZEMI = "KatastralniUzemi";
        public const string CASTOBCE = "CastObce";
        /// <summary>
        /// Casing follows the value, not the identifier: under that comparison, "Zsj" does not
        /// equal "ZSJ".
        /// </summary>
        public const string ZSJ = "Zsj";
        public const string MOPDEFINICNIBOD = "MopDefinicniBod";
        public const string MOP = "Mop";
        public const string MOMC = "Momc";
        public const string SPRAVNIOBVODDEFINICNIBOD = "SpravniObvodDefinicniBod";
        public const string SPRAVNIOBVOD = "SpravniObvod";
        public const string POU = "Pou";
        public const string ORP = "Orp";
        public const string OKRES = "Okres";
        public const string VUSC = "Vusc";
        public const string REGIONSOUDRZNOSTI = "RegionSoudrznosti";
        public const string STAT = "Stat";
        public const string VOLEBNIOKRSEK = "VolebniOkrsek";
        /// <summary>
        /// This value keeps its upper-case prefix and is the same text in VfrDatasetAliasNames.
        /// </summary>
        public const string VFRMETADATA = "VFRMetadata";
    }
}
