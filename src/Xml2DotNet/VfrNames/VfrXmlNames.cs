/*
 * Collects the exchange format's XML element names and short element-kind codes as const strings,
 * in three styles. The first style uses vf:-prefixed names for collection and member elements. The
 * second uses bare local names for element kinds and nested parts, and the third uses two- or
 * three-letter codes per kind. Geometry element names, GML geometry type names and file type
 * identifiers follow at the end. A value that includes the vf: prefix matches only a qualified
 * name written with that same prefix, whereas a bare local name matches an element's local name
 * whatever prefix the document uses.
 */
namespace RALRARIX.Xml2DotNet.VfrNames
{
   public static class VfrXmlNames
    {
        //VF NAZVY
        public const string VF_STAVEBNIOBJEKTY = "vf:StavebniObjekty";
        public const string VF_STAVEBNIOBJEKT = "vf:StavebniObjekt";
        public const string VF_PARCELY = "vf:Parcely";
        public const string VF_PARCELA = "vf:Parcela";
        public const string VF_ADRESNIMISTA = "vf:AdresniMista";
        public const string VF_ADRESNIMISTO = "vf:AdresniMisto";
        public const string VF_ULICE = "vf:Ulice";
        public const string VF_OBCE = "vf:Obce";
        public const string VF_OBEC = "vf:Obec";
        public const string VF_KU = "vf:KatastralniUzemi";
        public const string VF_CASTIOBCI = "vf:CastiObci";
        public const string VF_CASTOBCE = "vf:CastObce";
        public const string VF_ZSJ = "vf:Zsj";
        public const string VF_MOP = "vf:Mop";
        public const string VF_MOMC = "vf:Momc";
        public const string VF_SPRAVNIOBVODY = "vf:SpravniObvody";
        public const string VF_SPRAVNIOBVOD = "vf:SpravniObvod";
        public const string VF_POU = "vf:Pou";
        public const string VF_ORP = "vf:Orp";
        public const string VF_OKRESY = "vf:Okresy";
        public const string VF_OKRES = "vf:Okres";
        public const string VF_VUSC = "vf:Vusc";
        public const string VF_REGIONYSOUDRZNOSTI = "vf:RegionySoudrznosti";
        public const string VF_REGIONSOUDRZNOSTI = "vf:RegionSoudrznosti";
        public const string VF_STATY = "vf:Staty";
        public const string VF_STAT = "vf:Stat";
        /// <summary>
        /// VF_VOLEBNIOKRSEK and VF_VO use different local names, unlike the plural and singular
        /// pairs above.
        /// </summary>
        public const string VF_VOLEBNIOKRSEK = "vf:VolebniOkrsek";
        public const string VF_VO = "vf:VO";
        public const string VF_HLAVICKA = "vf:Hlavicka";
        /// <summary>
        /// Names for the block of defunct elements and for each member of it.
        /// </summary>
        public const string VF_ZANIKLEPRVKY = "vf:ZaniklePrvky";
        public const string VF_ZANIKLYPRVEK = "vf:ZaniklyPrvek";

        //nazvy prvku
        public const string NAME_ADRESNIMISTO = "AdresniMisto";
        public const string NAME_OBEC = "Obec";
        public const string NAME_PARCELA = "Parcela";
        public const string NAME_STAVEBNIOBJEKT = "StavebniObjekt";
        public const string NAME_ULICE = "Ulice";

        public const string NAME_KATASTRALNIUZEMI = "KatastralniUzemi";
        public const string NAME_DETAILNITEA = "DetailniTEA";
        public const string NAME_CASTOBCE = "CastObce";
        public const string NAME_ZSJ = "Zsj";
        public const string NAME_MOP = "Mop";
        public const string NAME_MOMC = "Momc";
        public const string NAME_SPRAVNIOBVOD = "SpravniObvod";
        /// <summary>
        /// Singular and plural forms are separate constants, such as NAME_BONITOVANYDIL and
        /// NAME_BONITOVANEDILY. The protection method names come in both a general form and a
        /// parcel-specific form.
        /// </summary>
        public const string NAME_BONITOVANYDIL = "BonitovanyDil";
        public const string NAME_BONITOVANEDILY = "BonitovaneDily";
        public const string NAME_ZPUSOBYOCHRANY = "ZpusobyOchrany";
        public const string NAME_ZPUSOBYOCHRANYPOZ = "ZpusobyOchranyPozemku";
        public const string NAME_ZPUSOBOCHRANYPOZ = "ZpusobOchranyPozemku";
        public const string NAME_ZPUSOBOCHRANY = "ZpusobOchrany";
        public const string NAME_POU = "Pou";
        public const string NAME_ORP = "Orp";
        public const string NAME_OKRES = "Okres";
        public const string NAME_VUSC = "Vusc";
        public const string NAME_REGIONSOUDRZNOSTI = "RegionSoudrznosti";
        public const string NAME_STAT = "Stat";
        public const string NAME_VO = "VO";
        public const string NAME_HLAVICKA = "Hlavicka";
        public const string NAME_ZANIKLYPRVEK = "ZaniklyPrvek";

        //NAZVY KODU PRVKU VCETNE GEOMETRIE
        public const string CODE_ADRESNIMISTO = "AD";
        public const string CODE_BONITOVANYDIL = "BPA";
        public const string CODE_CASTOBCE = "CO";
        public const string CODE_KATASTRALNIUZEMI = "KU";
        public const string CODE_MOMC = "MC";
        public const string CODE_MOP = "MP";
        public const string CODE_OBEC = "OB";
        public const string CODE_OKRES = "OK";
        public const string CODE_ORP = "OP";
        public const string CODE_PARCELA = "PA";
        public const string CODE_POU = "PU";
        public const string CODE_REGIONSOUDRZNOSTI = "RS";
        public const string CODE_STAVEBNIOBJEKT = "SO";
        public const string CODE_SPRAVNIOBVOD = "SP";
        public const string CODE_STAT = "ST";
        public const string CODE_DTEA = "TEA";
        public const string CODE_ULICE = "UL";
        public const string CODE_VUSC = "VC";
        public const string CODE_ZSJ = "ZSJ";
        /// <summary>
        /// Protection methods get separate codes for parcels and for buildings.
        /// </summary>
        public const string CODE_ZPUSOBOCHRANYPAR = "ZPA";
        public const string CODE_ZPUSOBOCHRANYSTAVOBJ = "ZSO";
        public const string CODE_VO = "VO";



        //nazvy geometrie
        public const string VF_GEOMETRIE = "Geometrie";
        public const string VF_DEFINICNIBOD = "DefinicniBod";
        public const string VF_DEFINICNICARA = "DefinicniCara";
        public const string VF_ORIGINALNIHRANICE = "OriginalniHranice";
        public const string VF_ORIGINALNIHRANICEOMPV = "OriginalniHraniceOmpv";
        //typy geometrie
        public const string VF_POINT = "Point";
        public const string VF_MULTICURVE = "MultiCurve";
        public const string VF_MULTISURFACE = "MultiSurface";

        //druhy souboru
        public const string VFRFILETYPE_OBUKSH = "OB_UKSH";
        public const string VFRFILETYPE_STUKSH = "ST_UKSH";
        public const string VFRFILETYPE_STZKSH = "ST_ZKSH";

    }
}
