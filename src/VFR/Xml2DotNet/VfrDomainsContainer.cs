/*
 * Builds a fixed catalogue of coded-value domains, each a named lookup table that maps integer
 * codes to text labels and carries a description. The private constructor runs CreateDomains,
 * which fills CodedValueDomains by appending one domain after another. The static Instance
 * property creates the single object the first time it is read and returns that same object on
 * every later read. Callers reach the catalogue through the IGdbDomainsContainer contract. Nothing
 * here rebuilds or refreshes the list after construction, so the catalogue stays as first built
 * unless a caller changes it.
 */
#region "File Importer"
#pragma warning disable 1591
#endregion

using System.Collections.Generic;
using System.IO;

using RALRARIX.VFR.GdbFeature;
using RALRARIX.VFR.Xml2DotNet.VfrFeatures;

namespace RALRARIX.VFR.Xml2DotNet
{
    /// <summary>
    /// Container Domén a datových typů ISVFR
    /// </summary>
    public sealed class VfrDomainsContainer : IGdbDomainsContainer
    {
        /// <summary>
        /// Lazy singleton storage. It stays null until Instance is first read. Only the Instance
        /// getter assigns it, so once set it holds the one object whose constructor has already
        /// filled CodedValueDomains.
        /// </summary>
        private static VfrDomainsContainer instance = null;
        
        /// <summary>
        /// Domény nabývající diskrétních hodnot. 
        /// </summary>
        public List<GdbCodedValDomain> CodedValueDomains { get; set; }
        
        /// <summary>
        /// Outside code can only obtain an object through Instance, so nobody sees a container
        /// before CreateDomains has populated it.
        /// </summary>
        private VfrDomainsContainer() 
        {
            CreateDomains();
        }
        
        /// <summary>
        /// Singleton
        /// </summary>
        public static VfrDomainsContainer Instance
        {
            get
            {
                // The first read runs the constructor and CreateDomains. Later reads skip this
                // branch and return the cached object, so the list is not rebuilt. Because the
                // list and its setter are public, any change a caller makes to it is visible to
                // every other caller.
                if (instance == null)
                {
                    // If CreateDomains throws here, for example on a duplicate dictionary key, the
                    // assignment never happens and instance stays null. Every later read then
                    // retries the construction and throws again.
                    instance = new VfrDomainsContainer();
                }
                return instance;
            }
        }

        /// <summary>
        /// Tovarna na domeny VFR
        /// </summary>
        private void CreateDomains()
        {
            // Starts from a new empty list. The list order follows the order of the Add calls
            // below: CS_DRUH_CISLOVANI_PARCEL comes first and ZDROJ_GEOMETRIE last.
            CodedValueDomains = new List<GdbCodedValDomain>();

            // Every domain below follows the same steps: construct it with its domain name, set
            // Description, assign CodesDescriptions, then add it to the list. The local variable
            // name plays no part; only the string passed to the constructor goes with the object.
            var csDRUH_CISLOVANI_PARCEL = new GdbCodedValDomain("CS_DRUH_CISLOVANI_PARCEL");
			csDRUH_CISLOVANI_PARCEL.Description = "Druh číslování parcel";
            // A collection initializer calls Dictionary.Add for each pair, so a repeated key in
            // any of these tables throws ArgumentException while the singleton is being built.
            csDRUH_CISLOVANI_PARCEL.CodesDescriptions = new Dictionary<int, string>() {
                                                                {1, "Stavební"} , {2, "Pozemková"}};
            CodedValueDomains.Add(csDRUH_CISLOVANI_PARCEL);
            
            var ceDRUH_KONSTRUKCE = new GdbCodedValDomain("CE_DRUH_KONSTRUKCE");
			ceDRUH_KONSTRUKCE.Description = "Druhy konstrukcí stavebního objektu";
            // The keys form a dense run from 1 to 11. Codes 8 and 9 sit in the middle of the run,
            // before 10 and 11, rather than at the end.
            ceDRUH_KONSTRUKCE.CodesDescriptions = new Dictionary<int, string>() {
                                                                {1, "Cihly, tvárnice, cihlové bloky"} , {2, "Kámen"}
								, {3, "Kámen a cihly"} , {4, "Stěnové panely"}
								, {5, "Nepálené cihly"} , {6, "Dřevo"}
								, {7, "Jiné materiály a kombinace"} , {8, "Nedefinováno"}
								, {9, "Nezjištěno"} , {10, "Kámen, cihly, tvárnice vč. kombinací"}
								, {11, "Monolit"}};
            CodedValueDomains.Add(ceDRUH_KONSTRUKCE);
            
            var cePRIPOJENI_KANAL = new GdbCodedValDomain("CE_PRIPOJENI_KANAL");
			cePRIPOJENI_KANAL.Description = "Připojení stavebního objektu ke kanalizaci";
            // Codes need not be contiguous. Here 1 to 4 are followed directly by 8 and 9, so a
            // value such as 5 has no label in this domain.
            cePRIPOJENI_KANAL.CodesDescriptions = new Dictionary<int, string>() {
                                                                {1, "Přípoj na kanalizační síť"} , {2, "Vlastní čistička odpadních vod"}
								, {3, "Žumpa, jímka"} , {4, "Bez kanalizace a jímky"}
								, {8, "Nedefinováno"} , {9, "Nezjištěno"}};
            CodedValueDomains.Add(cePRIPOJENI_KANAL);
            
            var cePRIPOJENI_PLYNU = new GdbCodedValDomain("CE_PRIPOJENI_PLYNU");
			cePRIPOJENI_PLYNU.Description = "Připojení stavebního objektu k rozvodu plynu";
            // Six keys spread from 1 to 51, so the code values cannot be used as list positions. A
            // lookup for 51 succeeds, while 4 through 7 and 10 through 50 find nothing.
            cePRIPOJENI_PLYNU.CodesDescriptions = new Dictionary<int, string>() {
                                                                {1, "Plyn z veřejné sítě"} , {2, "Plyn z domovního zásobníku"}
								, {3, "Bez plynu"} , {8, "Nedefinováno"}
								, {9, "Nezjištěno"} , {51, "Plyn v domě"}};
            CodedValueDomains.Add(cePRIPOJENI_PLYNU);
            
            var cePRIPOJENI_VODY = new GdbCodedValDomain("CE_PRIPOJENI_VODY");
			cePRIPOJENI_VODY.Description = "Připojení stavebního objektu k vodovodu";
            // This table has three codes only: 1, 2 and 9. Code 9 carries the same label text as
            // code 9 in the construction, sewer, gas, lift and heating domains.
            cePRIPOJENI_VODY.CodesDescriptions = new Dictionary<int, string>() {
                                                                {1, "S vodovodem"} , {2, "Bez vodovodu"}
								, {9, "Nezjištěno"}};
            CodedValueDomains.Add(cePRIPOJENI_VODY);
            
            var ceVYBAVENI_VYTAHEM = new GdbCodedValDomain("CE_VYBAVENI_VYTAHEM");
			ceVYBAVENI_VYTAHEM.Description = "Vybavení stavebního objektu výtahem";
            ceVYBAVENI_VYTAHEM.CodesDescriptions = new Dictionary<int, string>() {
                                                                {1, "S výtahem"} , {2, "Bez výtahu"}
								, {9, "Nezjištěno"}};
            CodedValueDomains.Add(ceVYBAVENI_VYTAHEM);
            
            // The keys are 1 to 4 plus 9, so 5 to 8 have no label.
            var ceZPUSOB_VYTAPENI = new GdbCodedValDomain("CE_ZPUSOB_VYTAPENI");
			ceZPUSOB_VYTAPENI.Description = "Způsoby vytápění stavebního objektu";
            ceZPUSOB_VYTAPENI.CodesDescriptions = new Dictionary<int, string>() {
                                                                {1, "Centrální domovní (kotel ve stavbě)"} , {2, "Centrální dálkové (kotel mimo stavbu)"}
								, {3, "Lokální (kotel nebo jiné topidlo v bytě)"} , {4, "Jiné (i bez topení)"}
								, {9, "Nezjištěno"}};
            CodedValueDomains.Add(ceZPUSOB_VYTAPENI);
            
            // A dense range from 1 to 30. Any integer outside it, including 0, has no entry.
            var cemZPUSOB_VYUZITI_OBJEKTU = new GdbCodedValDomain("CEM_ZPUSOB_VYUZITI_OBJEKTU");
			cemZPUSOB_VYUZITI_OBJEKTU.Description = "Způsoby využití stavebního objektu";
            cemZPUSOB_VYUZITI_OBJEKTU.CodesDescriptions = new Dictionary<int, string>() {
                                                                {1, "průmyslový objekt"} , {2, "zemědělská usedlost"}
								, {3, "objekt k bydlení"} , {4, "objekt lesního hospodářství"}
								, {5, "objekt občanské vybavenosti"} , {6, "bytový dům"}
								, {7, "rodinný dům"} , {8, "stavba pro rodinnou rekreaci"}
								, {9, "stavba pro shromažďování většího počtu osob"} , {10, "stavba pro obchod"}
								, {11, "stavba ubytovacího zařízení"} , {12, "stavba pro výrobu a skladování"}
								, {13, "zemědělská stavba"} , {14, "stavba pro administrativu"}
								, {15, "stavba občanského vybavení"} , {16, "stavba technického vybavení"}
								, {17, "stavba pro dopravu"} , {18, "garáž"}
								, {19, "jiná stavba"} , {20, "víceúčelová stavba"}
								, {21, "skleník"} , {22, "přehrada"}
								, {23, "hráz přehrazující vodní tok nebo údolí"} , {24, "hráz k ochraně nemovitostí před zaplavením při povodni"}
								, {25, "hráz ohrazující umělou vodní nádrž"} , {26, "jez"}
								, {27, "stavba k plaveb.účelům v korytech nebo na březích vod.toků"} , {28, "stavba k využití vodní energie (vodní elektrárna)"}
								, {29, "stavba odkaliště"} , {30, "rozestavěné jednotky"}};
            CodedValueDomains.Add(cemZPUSOB_VYUZITI_OBJEKTU);
            
            // Three keys with no gaps, 1 to 3.
            var csTYP_STAVEBNIHO_OBJEKTU = new GdbCodedValDomain("CS_TYP_STAVEBNIHO_OBJEKTU");
			csTYP_STAVEBNIHO_OBJEKTU.Description = "Typ stavebního objektu";
            csTYP_STAVEBNIHO_OBJEKTU.CodesDescriptions = new Dictionary<int, string>() {
                                                                {1, "Budova s číslem popisným"} , {2, "Budova s číslem evidenčním"}
								, {3, "Budova bez č.p. i č.ev."}};
            CodedValueDomains.Add(csTYP_STAVEBNIHO_OBJEKTU);
            
            // A dense range from 1 to 14.
            var ceCHARAKTER_ZSJ = new GdbCodedValDomain("CE_CHARAKTER_ZSJ");
			ceCHARAKTER_ZSJ.Description = "Charaktery základních sídelních jednotek";
            ceCHARAKTER_ZSJ.CodesDescriptions = new Dictionary<int, string>() {
                                                                {1, "Obytná plocha v kompaktní zástavbě"} , {2, "Odloučená obytná plocha včetně přilehlých zemědělských ploch"}
								, {3, "Průmyslový areál"} , {4, "Dopravní areál"}
								, {5, "Areál občanské vybavenosti"} , {6, "Ostatní účelová plocha"}
								, {7, "Rezervní plocha"} , {8, "Rekreační plocha"}
								, {9, "Zemědělská plocha"} , {10, "Lesní plocha"}
								, {11, "Venkovská smíšená lokalita"} , {12, "Venkovská lokalita bez zástavby"}
								, {13, "Městská a příměstská smíšená plocha"} , {14, "Obytně rekreační plocha"}};
            CodedValueDomains.Add(ceCHARAKTER_ZSJ);
            
            // Six keys with no gaps, 1 to 6.
            var csSTATUS_OBCE = new GdbCodedValDomain("CS_STATUS_OBCE");
			csSTATUS_OBCE.Description = "Statusy obcí";
            csSTATUS_OBCE.CodesDescriptions = new Dictionary<int, string>() {
                                                                {1, "Vojenský újezd"} , {2, "Obec"}
								, {3, "Město"} , {4, "Statutární město"}
								, {5, "Hlavní město"} , {6, "Městys"}};
            CodedValueDomains.Add(csSTATUS_OBCE);
            
            // This domain and CS_CLENENI_SM_TYP below each define only codes 1 and 2. The same
            // integer has a different label depending on which domain it is read against, so code
            // 1 alone does not identify a label without the domain name.
            var csCLENENI_SM_ROZSAH = new GdbCodedValDomain("CS_CLENENI_SM_ROZSAH");
			csCLENENI_SM_ROZSAH.Description = "Rozsahy členění statutárního města na MOMC";
            csCLENENI_SM_ROZSAH.CodesDescriptions = new Dictionary<int, string>() {
                                                                {1, "Částečné"} , {2, "Úplné"}};
            CodedValueDomains.Add(csCLENENI_SM_ROZSAH);
            
            var csCLENENI_SM_TYP = new GdbCodedValDomain("CS_CLENENI_SM_TYP");
			csCLENENI_SM_TYP.Description = "Typy členění statutárního města na MOMC";
            csCLENENI_SM_TYP.CodesDescriptions = new Dictionary<int, string>() {
                                                                {1, "Městská část"} , {2, "Městský obvod"}};
            CodedValueDomains.Add(csCLENENI_SM_TYP);
            
			var scDRUH_POZEMKU = new GdbCodedValDomain("SC_D_POZEMKU");
			scDRUH_POZEMKU.Description = "Druh pozemku";
			// The keys start at 2 and skip 9 and 12. Codes 1, 9 and 12 therefore have no label,
			// while 13 and 14 do.
			scDRUH_POZEMKU.CodesDescriptions = new Dictionary<int, string>() {
																{2, "orná půda"} , {3, "chmelnice"}
								, {4, "vinice"} , {5, "zahrada"}
								, {6, "ovocný sad"} , {7, "trvalý travní porost"}
								, {8, "trvalý travní porost"} , {10, "lesní pozemek"}
								, {11, "vodní plocha"} , {13, "zastavěná plocha a nádvoří"}
								, {14, "ostatní plocha"}};
			CodedValueDomains.Add(scDRUH_POZEMKU);
            
			var scZP_VYUZITI_POZ = new GdbCodedValDomain("SC_ZP_VYUZITI_POZ");
			scZP_VYUZITI_POZ.Description = "Způsob využití pozemku";
			// A dense range from 1 to 30, the same span as CEM_ZPUSOB_VYUZITI_OBJEKTU but a
			// separate table. For example, a stored 14 gets a different label depending on which
			// of the two domains it is looked up in.
			scZP_VYUZITI_POZ.CodesDescriptions = new Dictionary<int, string>() {
																{1, "skleník, pařeniště"} , {2, "školka"}
								, {3, "plantáž dřevin"} , {4, "les jiný než hospodářský"}
								, {5, "lesní pozemek, na kterém je budova"} , {6, "rybník"}
								, {7, "koryto vodního toku přirozené nebo upravené"} , {8, "koryto vodního toku umělé"}
								, {9, "vodní nádrž přírodní"} , {10, "vodní nádrž umělá"}
								, {11, "zamokřená plocha"} , {12, "společný dvůr"}
								, {13, "zbořeniště"} , {14, "dráha"}
								, {15, "dálnice"} , {16, "silnice"}
								, {17, "ostatní komunikace"} , {18, "ostatní dopravní plocha"}
								, {19, "zeleň"} , {20, "sportoviště a rekreační plocha"}
								, {21, "pohřebiště"} , {22, "kulturní a osvětová plocha"}
								, {23, "manipulační plocha"} , {24, "dobývací prostor"}
								, {25, "skládka"} , {26, "jiná plocha"}
								, {27, "neplodná půda"} , {28, "vodní plocha, na které je budova"}
								, {29, "fotovoltaická elektrárna"} , {30, "mez, stráň"}};
			CodedValueDomains.Add(scZP_VYUZITI_POZ);
            
            // This name and CS_ZpusobOchrany use mixed case, unlike the upper-case names above, so
            // any case-sensitive comparison must match them exactly. This is also the only domain
            // in the catalogue that defines code 0.
            var csTYP_OCHRANY = new GdbCodedValDomain("CS_TypOchrany");
            csTYP_OCHRANY.Description = "Typ ochrany kód";
            csTYP_OCHRANY.CodesDescriptions = new Dictionary<int, string>() {
                                                                        {0, "neurčen"} ,{1, "ochrana přírody a krajiny"}
                                                                    ,{2, "památková ochrana"} ,{3, "ochr.přír.léč.láz.,přír.léčiv.zdroje a zdroje přír.min.vody"}
                                                                    ,{4, "ochrana nerostného bohatství"} ,{5, "ochrana značky geodetického bodu"}
                                                                    ,{6, "jiná ochrana pozemku"} ,{7, "ochrana vodního díla"} 
                                                                    ,{8, "ochrana vodního zdroje"} };
            CodedValueDomains.Add(csTYP_OCHRANY);

            var csZPUSOB_OCHRANY = new GdbCodedValDomain("CS_ZpusobOchrany");
            csZPUSOB_OCHRANY.Description = "Kód způsobu ochrany";
            // The largest table in the catalogue: 39 keys running from 1 to 39 with no gaps.
            csZPUSOB_OCHRANY.CodesDescriptions = new Dictionary<int, string>() {
                                                                  {1, "menší chráněné území"} ,{2, "rozsáhlé chráněné území"}
                                                                ,{3, "vnitř.lázeň.území, ložis.slatin a rašeliny, ochr.pásmo 1.st."} ,{4, "památkově chráněné území"}
                                                                ,{5, "značka geodetického bodu a její chráněné území"} ,{6, "národní park - I.zóna"}
                                                                ,{7, "národní park - II.zóna"} ,{8, "národní park - III.zóna"}
                                                                ,{9, "ochranné pásmo národního parku"} ,{10, "chráněná krajinná oblast - I.zóna"}
                                                                ,{11, "chráněná krajinná oblast - II.-IV.zóna"} ,{12, "národní přírodní rezervace nebo národní přírodní památka"}
                                                                ,{13, "přírodní rezervace nebo přírodní památka"} ,{14, "ochr. pásmo jiného zvlášť chrán. území nebo pam.stromu"}
                                                                ,{15, "nemovitá národní kulturní památka"} ,{16, "pam. rezervace - budova, pozemek v památkové rezervaci"}
                                                                ,{17, "pam. zóna - budova, pozemek v památkové zóně"} ,{18, "nemovitá kulturní památka"}
                                                                ,{19, "ochr.pásmo nem.kult.pam.,pam.zóny,rezervace,nem.nár.kult.pam"} ,{20, "vnitřní území lázeňského místa"}
                                                                ,{21, "přír. léč. zdroj nebo zdroj přír. miner. vody"} ,{22, "ochr. pásmo přír. léčiv. zdroje nebo zdroje přír. miner.vody"}
                                                                ,{23, "chr.lož.území,dob.prostor,chr.území pro zvl.zásahy do z.kůry"} ,{24, "chráněná značka geodetického bodu"}
                                                                ,{25, "chráněné území značky geodetického bodu"} ,{26, "pozemek určený k plnění funkcí lesa"}
                                                                ,{27, "zemědělský půdní fond"} ,{28, "ochranné pásmo vodního díla"}
                                                                ,{29, "ochranné pásmo vodního zdroje"} ,{30, "ochranné pásmo vodního díla 1.stupně"}
                                                                ,{31, "ochranné pásmo vodního díla 2.stupně"} ,{32, "ochranné pásmo vodního zdroje 1.stupně"}
                                                                ,{33, "ochranné pásmo vodního zdroje 2.stupně"} ,{34, "evropsky významná lokalita"}
                                                                ,{35, "ptačí oblast"} ,{36, "pozemek určený k plnění funkcí lesa - dočasně odňato"}
                                                                ,{37, "zemědělský půdní fond - dočasně odňato"} ,{38, "národní park"}
                                                                ,{39, "chráněná krajinná oblast"} };
            CodedValueDomains.Add(csZPUSOB_OCHRANY);

			// The last domain is added here. It holds two codes, 1 and 2, and its name has no CS,
			// CE, CEM or SC prefix.
			var sprgeomzdroj = new GdbCodedValDomain("ZDROJ_GEOMETRIE");
			sprgeomzdroj.Description = "Zdroj geometrie";
			sprgeomzdroj.CodesDescriptions = new Dictionary<int, string>() {
                                                                {1, "DKM"} , {2, "UKM"}};
			// After this Add the list holds 18 domains.
			CodedValueDomains.Add(sprgeomzdroj);
        }

    }
}
#pragma warning restore 1591
