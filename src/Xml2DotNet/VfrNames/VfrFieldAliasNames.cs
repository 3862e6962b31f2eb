/*
 * Holds human-readable Czech labels, written with diacritics and spaces, for the attributes of
 * each kind of register element and for the attributes that any data object can carry, all as
 * compile-time string constants. The first region groups the labels by element kind through the
 * short prefix after FA_. The second region holds unprefixed labels shared across kinds, such as
 * validity bounds, bookkeeping ids and links to parent elements. Because the values are const,
 * each one is inlined into every assembly that references it at compile time, so changing a label
 * requires rebuilding those callers, not just this one.
 */
namespace RALRARIX.Xml2DotNet.VfrNames
{
    /// <summary>
    /// Holds no state, only const strings, so nothing has to be initialised before any member is
    /// read.
    /// </summary>
    public static class VfrFieldAliasNames
    {
    #region  Atributy prvku VFR seznamu
        //HLAVICKA
        public const string FA_HL_DATUM = "Datum";
        public const string FA_HL_VERZEVFR = "Verze Vfr";
        public const string FA_HL_TYPSOUBORU = "Typ souboru";

        // PARCELA
        public const string FA_PA_ID = "Jednoznačný identifikátor parcely";
        public const string FA_PA_KMENOVECISLO = "Kmenové parcelní číslo";
        public const string FA_PA_PODDELENICISLA = "Poddělení čísla parcely";
        public const string FA_PA_VYMERAPARCELY = "Výměra parcely";
        public const string FA_PA_ZPUSOBVYUZITIPOZEMKU = "Způsob využití pozemku";
        public const string FA_PA_DRUHCISLOVANIKOD = "Rozlišení druhu číslování parcely";
        public const string FA_PA_DRUHPOZEMKUKOD = "Kód druhu pozemku";
        public const string FA_PA_CISLOPARCELY = "Číslo parcely";
        public const string FA_PA_KATUZCISPAR = "Název katastrálního území a čislo parcely";

        // ADRESNIMISTO
        public const string FA_AM_KOD = "Kód adresního místa";
        public const string FA_AM_CISLODOMOVNI = "Číslo domovní";
        public const string FA_AM_CISLOORIENTACNI = "Číselná část čísla orientačního";
        public const string FA_AM_CISLOORIENTACNIPISM = "Koncové písmeno čísla orientačního";
        public const string FA_AM_PSC = "PSČ adresní pošty";
        public const string FA_AM_ULICE = "Nadřazená ulice";
        public const string FA_AM_ADRESA = "Adresa";
        public const string FA_AM_VOKOD = "Kód volebního okrsku";
        // STAVEBNI OBJEKT
        public const string FA_SO_KOD = "Kód stavebního objektu";
        public const string FA_SO_CISLADOMOVNI = "Seznam čísel domovních";
        public const string FA_SO_IDENTIFIKACNIPARCELA = "Identifikační parcela";
        public const string FA_SO_TYPSTAVEBNIOBJEKTUKOD = "Typ stavebního objektu";
        public const string FA_SO_ZPUSOBVYUZITIKOD = "Způsob využití";
        public const string FA_SO_CASTOBCE = "Nadřazená část obce";
        public const string FA_SO_MOMC = "Nadřazený MOMC";
        public const string FA_SO_ISKNBUDOVAID = "ID budovy v ISKN";
        public const string FA_SO_DOKONCENI = "Datum dokončení stavebního objektu";
        public const string FA_SO_DRUHKONSTRUKCEKOD = "Druh svislé nosné konstrukce";
        public const string FA_SO_OBESTAVENYPROSTOR = "Obestavěný prostor v m3";
        public const string FA_SO_POCETBYTU = "Počet bytů u stavebního objektu s byty";
        public const string FA_SO_POCETPODLAZI = "Počet nadzemních a podzemních podlaží";
        public const string FA_SO_PODLAHOVAPLOCHA = "Podlahová plocha v m2";
        public const string FA_SO_PRIPOJENIKANALIZACEKOD = "Připojení na kanalizační síť";
        public const string FA_SO_PRIPOJENIPLYNKOD = "Připojení na rozvod plynu";
        public const string FA_SO_PRIPOJENIVODOVODKOD = "Připojení na vodovod";
        public const string FA_SO_VYBAVENIVYTAHEMKOD = "Vybavení výtahem";
        public const string FA_SO_ZASTAVENAPLOCHA = "Zastavěná plocha v m2";
        public const string FA_SO_ZPUSOBVYTAPENIKOD = "Způsob vytápění";

        //ULICE
        public const string FA_UL_KOD = "Kód ulice";
        public const string FA_UL_NAZEV = "Název ulice";
        public const string FA_UL_ULICE = "Název ulice a obce";
       
        // OBEC
        public const string FA_OB_KOD = "Kód obce";
        public const string FA_OB_NAZEV = "Název obce";
        public const string FA_OB_STATUSKOD = "Status obce";
        public const string FA_OB_OKRES = "Nadřazený okres";
        public const string FA_OB_POU = "Nadřazený POU";
        public const string FA_OB_CLENENISMROZSAH = "Rozsah členění statutárního města na MOMC";
        public const string FA_OB_CLENENISMTYPKOD = "Typ MOMC, na něž je statutární město rozčleněno";
        public const string FA_OB_NUTSLAU = "Kód územního celku v NUTS / LAU";

        // KATASTRALNI UZEMI
        public const string FA_KU_KOD = "Kód katastrálního území";
        public const string FA_KU_NAZEV = "Název katastrálního území";
        public const string FA_KU_EXISTDIGMAP = "Příznak existence digitální mapy";
        
        // CAST OBCE
        public const string FA_CO_KOD = "Kód části obce";
        public const string FA_CO_NAZEV = "Název části obce";

        // ZSJ
        public const string FA_ZSJ_KOD = "Kód ZSJ";
        public const string FA_ZSJ_NAZEV = "Název ZSJ";
        public const string FA_ZSJ_VYMERA = "Výměra ZSJ v m2";
        public const string FA_ZSJ_CHARAKTERZSJKOD = "Převažující charakter využití ZSJ";

        // MOP
        public const string FA_MOP_KOD = "Kód MOP";
        public const string FA_MOP_NAZEV = "Název MOP";

        //MOMC
        public const string FA_MOMC_KOD = "Kód MOMC";
        public const string FA_MOMC_NAZEV = "Název MOMC";
        public const string FA_MOMC_MOP = "Nadřazený MOP";
        public const string FA_MOMC_SPRAVNIOBVOD = "Správní obvod";
        
        // ZP
        public const string FA_ZO_TYPOCHRANYKOD = "Kód typu ochrany";

        // BD
        public const string FA_BD_BONITOVANAJEDNOTKAKOD = "Kód bonitované jednotky";
        public const string FA_BD_VYMERA = "Výměra bonitované jednotky v m2";
     
        // SPRAVNIOBVOD
        public const string FA_SPO_KOD = "Kód správního obvodu";
        public const string FA_SPO_NAZEV = "Název správního obvodu";
        public const string FA_SPO_MOMCKOD = "Kód správní MOMC";

        //POU
        public const string FA_POU_KOD = "Kód POU";
        public const string FA_POU_NAZEV = "Název POU";
        public const string FA_POU_SPRAVNIOBECKOD = "Kód správní obce";
        public const string FA_POU_ORP = "Nadřazená ORP";

        //ORP
        public const string FA_ORP_KOD = "Kód ORP";
        public const string FA_ORP_NAZEV = "Název ORP";
        public const string FA_ORP_SPRAVNIOBECKOD = "Kód správní obce";
        public const string FA_ORP_OKRES = "Nadřazený okres";
       
        //OKRES
        public const string FA_OKRES_KOD = "Kód okresu";
        public const string FA_OKRES_NAZEV = "Název okresu";
        public const string FA_OKRES_VUSC = "Nadřazený VÚSC";
        
        //VUSC
        public const string FA_VUSC_KOD = "Kód VÚSC";
        public const string FA_VUSC_NAZEV = "Název VÚSC";
        public const string FA_VUSC_REGSOU = "Nadřazený region soudržnosti";
        
        //regiony soudržnosti
        public const string FA_REGSOU_KOD = "Kód regionu soudržnosti";
        public const string FA_REGSOU_NAZEV = "Název regionu soudržnosti";
        public const string FA_REGSOU_STAT = "Nadřazený stát";
        
        //stát
        public const string FA_STAT_KOD = "Kód státu";
        public const string FA_STAT_NAZEV = "Název státu";

        //voliebni okrsek
        public const string FA_VO_KOD = "Kód volebního okrsku";
        public const string FA_VO_CISLO = "Číslo volebního okrsku unikátní v rámci obce nebo MOMC";
        public const string FA_VO_POZNAMKA = "Poznámka k VO";

    #endregion

    #region atributy datovaho objektu
        //platnost od
        public const string FA_PLATIOD = "Začátek platnosti";
        //platnost do
        public const string FA_PLATIDO = "Konec platnosti";
        //transakce
        public const string FA_IDTRANSAKCE = "ID transakce v RÚIAN";
        //idrizeni
        public const string FA_RIZENIID = "ID řízení v ISKN";
        //nespravny
        public const string FA_NESPRAVNY = "Příznak nesprávnosti";
        //globalniid
        public const string FA_GLOBALNIIDNAVRHUZMENY = "ID návrhu změny v ISÚI";
        //geometrie
        public const string FA_ZDROJGEOMETRIE = "Zdroj geometrie";
        //datum vzniku
        public const string FA_DATUMVZNIKU = "Datum vzniku prvku";

        //vazby 
        public const string FA_OBEC = "Nadřazená obec";
        /// <summary>
        /// FA_MOMC shares its text with FA_SO_MOMC, so either constant can stand for the other in a
        /// string comparison.
        /// </summary>
        public const string FA_MOMC = "Nadřazený MOMC";
        /// <summary>
        /// Unlike the FA_KU_ group, which labels a territory's own attributes, this labels a link
        /// from another element to its territory.
        /// </summary>
        public const string FA_KATASTRALNIUZEMI  = "Nadřazené katastrální území";

        /// <summary>
        /// These label links from an element to a building or a parcel, as opposed to the FA_SO_
        /// and FA_PA_ groups, which label those elements' own attributes.
        /// </summary>
        public const string FA_STAVEBNIOBJEKT = "Nadřazený stavební objekt";
        public const string FA_PARCELA = "Nadřazená parcela";

        //kody
        public const string FA_NUTSLAU = "Kód územního celku v NUTS/LAU";
    #endregion
    }
}
