/*
 * Defines identifier-style names for the columns of layers, fields and tables, and parameter names
 * grouped by element kind, all as const strings and nearly all free of diacritics and spaces. The
 * first region holds names common to many kinds, such as code, validity bounds and geometry. The
 * second region uses per-kind prefixes that largely mirror the alias groups in VfrFieldAliasNames,
 * for instance FN_SO_POCETBYTU beside FA_SO_POCETBYTU. Many constants share a value, so a name
 * string alone does not identify which constant produced it.
 */
namespace RALRARIX.Xml2DotNet.VfrNames
{
   public static class VfrFieldNames
    {

#region Sloupce vrstev, polí a tabulek
        public const string FN_KOD = "Kod";
        public const string FN_ID = "Id";
        public const string FN_NAZEV = "Nazev";
        /// <summary>
        /// Validity-period column names, paired by meaning with the labels FA_PLATIOD and
        /// FA_PLATIDO.
        /// </summary>
        public const string FN_PLATIOD = "PlatiOd";
        public const string FN_PLATIDO = "PlatiDo";

        /// <summary>
        /// Bookkeeping columns for the transaction, the proceeding, the change-proposal id, the
        /// incorrectness flag and the creation date. Each one has an unprefixed FA_ label of
        /// matching meaning.
        /// </summary>
        public const string FN_IDTRANSAKCE = "IdTransakce";
        public const string FN_RIZENIID = "RizeniId";
        public const string FN_GLOBALNIIDNAVRHUZMENY = "GlobalniIdNavrhuZmeny";
        public const string FN_NESPRAVNY = "Nespravny";
        public const string FN_DATUMVZNIKU = "DatumVzniku";

        public const string FN_PARCELAID = "ParcelaId"; 
        /// <summary>
        /// FN_STAVEBNIOBJEKTKOD and FN_AM_STAVEBNIOBJEKT hold the same string, so they compare
        /// equal.
        /// </summary>
        public const string FN_STAVEBNIOBJEKTKOD = "StavebniObjekt";
        public const string FN_ADRESNIMISTOKOD = "AdresniMistoKod";
        /// <summary>
        /// FN_SHAPE is the only all-uppercase value in the class. FN_ZDROJGEOMETRIE pairs with
        /// FA_ZDROJGEOMETRIE for the geometry source.
        /// </summary>
        public const string FN_SHAPE = "SHAPE";
        public const string FN_ZDROJGEOMETRIE = "Zdroj";

        public const string FN_OBEC = "Obec";
        public const string FN_KATASTRALNIUZEMI = "KatastralniUzemi";

        /// <summary>
        /// FN_NUTSLAU equals FN_OB_NUTSLAU, and FN_MOMC equals FN_SO_MOMC.
        /// </summary>
        public const string FN_NUTSLAU = "NutsLau";
        public const string FN_STAT = "Stat";
        public const string FN_MOMC = "Momc";
#endregion

        # region nazvy parametru
        //  hlavicka
            public const string FN_VM_DATUM = "Datum";
            public const string FN_VM_VERZEVFR = "VerzeVFR";
            public const string FN_VM_TYPSOUBORU = "TypSouboru";

            //adresni misto
            public const string FN_AM_PSC = "Psc";
            public const string FN_AM_CISLODOMOVNI = "CisloDomovni";
            public const string FN_AM_CISLOORIENTACNI = "CisloOrientacni";
            public const string FN_AM_CISLOORIENTACNIPISMENO = "CisloOrientacniPismeno";
            public const string FN_AM_STAVEBNIOBJEKT = "StavebniObjekt";
            public const string FN_AM_ULICE = "Ulice";
            /// <summary>
            /// FN_AM_VOKOD is the only value here that contains an underscore; it names the
            /// voting-district code of an address point.
            /// </summary>
            public const string FN_AM_VOKOD = "VO_Kod";
            public const string FN_AM_ADRESA = "Adresa";
            public const string FN_AM_ADRESNIBOD = "AdresniBod";

           //POZEMEK PARCELA
            public const string FN_PA_KMENOVECISLO = "KmenoveCislo";
            public const string FN_PA_PODDELENICISLA = "PoddeleniCisla";
            public const string FN_PA_VYMERAPARCELY = "VymeraParcely";
            public const string FN_PA_ZPUSOBYVYUZITIPOZEMKU = "ZpusobyVyuzitiPozemku";
            public const string FN_PA_DRUHCISLOVANIKOD = "DruhCislovaniKod";
            public const string FN_PA_DRUHPOZEMKUKOD = "DruhPozemkuKod";
            /// <summary>
            /// FN_PA_BONITOVANEDILY and FN_PA_ZPUSOBOCHRANYPOZEMKU hold the same strings as
            /// NAME_BONITOVANEDILY and NAME_ZPUSOBYOCHRANYPOZ in VfrXmlNames.
            /// </summary>
            public const string FN_PA_BONITOVANEDILY = "BonitovaneDily";
            public const string FN_PA_ZPUSOBOCHRANYPOZEMKU = "ZpusobyOchranyPozemku";
            public const string FN_PA_CISLOPARCELY = "CisloParcely";
            public const string FN_PA_KATUZCISPAR = "KatastralniUzemiCisloParcely";

            //STAVEBNI OBJEKT
            public const string FN_SO_CISLADOMOVNI = "CislaDomovni";
            public const string FN_SO_CISLODOMOVNI = "CisloDomovni";
            public const string FN_SO_IDENTIFIKACNIPARCELA = "IdentifikacniParcela";
            public const string FN_SO_TYPSTAVEBNIHOOBJEKTUKOD = "TypStavebnihoObjektuKod";
            public const string FN_SO_ZPUSOBVYUZITIKOD = "ZpusobVyuzitiKod";
            public const string FN_SO_CASTOBCE = "CastObce";
            public const string FN_SO_MOMC = "Momc";
            public const string FN_SO_ISKNBUDOVAID = "IsknBudovaId";
            public const string FN_SO_DOKONCENI = "Dokonceni";
            public const string FN_SO_DRUHKONSTRUKCEKOD = "DruhKonstrukceKod";
            public const string FN_SO_OBESTAVENYPROSTOR = "ObestavenyProstor";
            public const string FN_SO_POCETBYTU = "PocetBytu";
            public const string FN_SO_POCETPODLAZI = "PocetPodlazi";
            public const string FN_SO_PODLAHOVAPLOCHA = "PodlahovaPlocha";
            public const string FN_SO_PRIPOJENIKANALIZACEKOD = "PripojeniKanalizaceKod";
            public const string FN_SO_PRIPOJENIPLYNKOD = "PripojeniPlynKod";
            public const string FN_SO_PRIPOJENIVODOVODKOD = "PripojeniVodovodKod";
            public const string FN_SO_VYBAVENIVYTAHEMKOD = "VybaveniVytahemKod";
            public const string FN_SO_ZASTAVENAPLOCHA = "ZastavenaPlocha";
            public const string FN_SO_ZPUSOBVYTAPENIKOD = "ZpusobVytapeniKod";
            /// <summary>
            /// FN_SO_ZPUSOBYOCHRANY and FN_SO_DETAILNITEA equal NAME_ZPUSOBYOCHRANY and
            /// NAME_DETAILNITEA in VfrXmlNames.
            /// </summary>
            public const string FN_SO_ZPUSOBYOCHRANY = "ZpusobyOchrany";
            public const string FN_SO_DETAILNITEA = "DetailniTEA";

	        //OBEC
            public const string FN_OB_STATUSKOD = "StatusKod";
            public const string FN_OB_OKRES = "Okres";
            public const string FN_OB_POU = "Pou";
            public const string FN_OB_CLENENISMROZSAHKOD = "CleneniSMRozsahKod";
            public const string FN_OB_CLENENISMTYPKOD = "CleneniSMTypKod";
            public const string FN_OB_NUTSLAU = "NutsLau";

            //KU
            public const string FN_KU_RIZENIID = "RizeniId";
            public const string FN_KU_EXISTDIGMAP = "ExistujeDigitalniMapa";

            //ZPUSOB OCHRANY
            public const string FN_ZO_TYPOCHRANYKOD = "TypOchranyKod";

            //BONITOVANE DILY
            public const string FN_BD_BONITOVANAJEDNOTKAKOD = "BonitovanaJednotkaKod";
            /// <summary>
            /// "Vymera" is shared with FN_ZSJ_VYMERA, so which element's area it names is known
            /// only from context, not from the string.
            /// </summary>
            public const string FN_BD_VYMERA = "Vymera";


            //KATASTRALNI UZEMI
            public const string FN_KU_EXISTUJEDIGMAPA = "ExistujeDigitalniMapa";

            //ULICE
            public const string FN_UL_ULICE = "Ulice";


            //ZSJ
            public const string FN_ZSJ_VYMERA = "Vymera";
            public const string FN_ZSJ_CHARAKTERZSJKOD = "CharakterZsjKod";

            //MOMC
            public const string FN_MOMC_MOP = "Mop";
            public const string FN_MOMC_SPRAVNIOBVOD = "SpravniObvod";
            
            //SPRAVNIOBVOD
            public const string FN_SPO_MOMC = "Nadřazené MOMC";
            public const string FN_SPO_SPRAVNIOBVOD = "SpravniObvod";

            //Zpusob Ochrany
            public const string FN_ZP_TYPPRVKUKOD = "TypPrvkuKod";
            public const string FN_ZP_PRVEKID = "PrvekId";
            /// <summary>
            /// FN_SPO_MOMCKOD pairs with the label FA_SPO_MOMCKOD.
            /// </summary>
            public const string FN_SPO_MOMCKOD = "SpravniMomcKod";

            //POU
            public const string FN_POU_SPRAVNIOBECKOD = "SpravniObecKod";
            public const string FN_POU_ORP = "Orp";

            //ORP
            public const string FN_ORP_SPRAVNIOBECKOD = "SpravniObecKod";
            /// <summary>
            /// Names the link from an ORP to its district, matching the label FA_ORP_OKRES.
            /// </summary>
            public const string FN_ORP_OKRES = "Okres";


            //OKRESY
            public const string FN_OKRES_VUSC = "Vusc";

            //VUSC
            public const string FN_VUSC_REGSOU = "RegionSoudrznosti";

            //REGION SOUDRZNOSTI
            public const string FN_REGSOU_REGSOU = "RegionSoudrznosti";


            //voliebni okrsek
            public const string FN_VO_CISLO = "Cislo";

         #endregion


    }
}
