/*
 * Display texts containing spaces and diacritics, declared under the same 27 identifiers as
 * VfrDatasetNames, so each alias pairs with the dataset name of the same identifier. These are
 * const strings, so their values are compiled into every assembly that uses them. A changed text
 * therefore reaches another assembly only after that assembly is rebuilt.
 */
namespace RALRARIX.VFR.Xml2DotNet.VfrNames
{
    public static class VfrDatasetAliasNames
    {
        public const string ADRESNIMISTO = "Adresní místo";
        public const string OBEC = "Území obce/Území vojenského újezdu";
        public const string PARCELADEFINICNIBOD = "Definiční bod parcely";
        public const string PARCELA = "Parcely KN"; 
        public const string STAVEBNIOBJEKT = "Stavební objekt";
        public const string STAVEBNIOBJEKTDEFINICNIBOD = "Definiční bod stavebního objektu";
        public const string ULICE = "Ulice";
        public const string BONITOVANEDILY = "Bonitované díly";
        public const string DETAILNITEA = "Detailní TEA";
        public const string ZPUSOBYOCHRANY = "Způsoby ochrany stavebního objektu";
        public const string ZPUSOBYOCHRANYPOZEMKU = "Způsoby ochrany pozemku";

        public const string KATASTRALNIUZEMI = "Katastralní území";
        public const string CASTOBCE = "Část obce";
        public const string ZSJ = "Základní sídelní jednotka";
        public const string MOPDEFINICNIBOD = "Definiční bod území městského obvodu v hlavním městě Praze";
        public const string MOP = "Území městského obvodu v hlavním městě Praze";
        public const string MOMC = "Území městského obvodu a městské části územně členěného statutárního města";
        public const string SPRAVNIOBVODDEFINICNIBOD = "Definiční bod správního obvodu v hlavním městě Praze";
        public const string SPRAVNIOBVOD = "Správní obvod v hlavním městě Praze";
        /// <summary>
        /// The aliases for POU, ORP, OKRES and VUSC are the same text as their dataset names. ULICE
        /// and VFRMETADATA are too.
        /// </summary>
        public const string POU = "Pou";
        public const string ORP = "Orp";
        public const string OKRES = "Okres";
        public const string VUSC = "Vusc";
        public const string REGIONSOUDRZNOSTI = "Region soudržnosti";
        public const string STAT = "Stát";
        public const string VOLEBNIOKRSEK = "Volební okrsek";
        public const string VFRMETADATA = "VFRMetadata";
    }
}
