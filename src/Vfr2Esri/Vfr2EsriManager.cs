using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.IO;
using System.Xml.Linq;
using System.Xml.Serialization;

using NLog;

using RALRARIX.DotNet2Esri;
using RALRARIX.DotNet2Esri.Interfaces;
using RALRARIX.DotNet2Esri.SystemFeatures;

using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.esriSystem;

using RALRARIX.VFR.GdbFeature;
using RALRARIX.VFR.Xml2DotNet;
using RALRARIX.VFR.Xml2DotNet.VfrFeatures;
using RALRARIX.VFR.Xml2DotNet.Helpers;


namespace RALRARIX.Vfr2Esri
{
    /// <summary>
    /// The aliases share values: StavovyUkaz and FullDownloadAndImport equal Import, and
    /// ZmenovaVeta and AdditionalUpdate equal Update. Comparisons with Import or Update therefore
    /// cover them, and a switch cannot list an alias next to its base value.
    /// </summary>
    public enum VfrOperationTypeEnum: short
    {
        Import,
        Update,
        StavovyUkaz = Import,
        FullDownloadAndImport = Import,
        ZmenovaVeta = Update,
        AdditionalUpdate = Update
    }

    public class Vfr2EsriManager
    {
        /// <summary>
        /// File type codes as found in vf:TypSouboru. ST_UVOH selects the special header namespace,
        /// and the other three filter the last update date.
        /// </summary>
        public const string VFRFILETYPE_OBUKSH = "OB_UKSH";
        public const string VFRFILETYPE_STUKSH = "ST_UKSH";
        public const string VFRFILETYPE_STZKSH = "ST_ZKSH";
        public const string VFRFILETYPE_STUVOH = "ST_UVOH";
        public const string VFR_NAME_PREFIX = "vf:";
         
        private static Logger _logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Slovník vstupních elementů VFR souborů pro desializaci do C# objektů
        /// </summary>
        private Dictionary<string, string> _xmlElementsDeserial;

        /// <summary>
        /// Typ operace, kterou bude exportér vykonávat.
        /// </summary>
        private VfrOperationTypeEnum _vfrOperationType;

        /// <summary>
        /// Typ aktuálně zpracovávaného VFR souboru.
        /// </summary>
        private string _currVfrFileType;

        /// <summary>
        /// Metadata v aktuálně zpracovávaném VFR souboru.
        /// </summary>
        private List<IGdbFeature> _vfrMetadataFeatures;

        /// <summary>
        /// Kontejner typů prvků pro import do cílové geodatabáze.
        /// </summary>
        private IGdbFeaturesContainer _vfrFeatureTypesContainer;

        /// <summary>
        /// Importované typy prvků.
        /// </summary>
        private List<Type> _importedFeatureTypes;

        /// <summary>
        /// Definice všech Full-Text-Search polí, které jsou prováděny.
        /// </summary>
        private List<IFtsFieldCalcDef> _allFtsFieldCalcDefs;


        /// <summary>
        /// Spravce .Net to Esri operací při exportu
        /// </summary>
        public IDotNet2EsriManager DotNet2Esri { get; set; }

        /// <summary>
        /// Navázání metody pro bezpečné ukončení metody DoWork načítané vs cílové datasety
        /// </summary>
        public ITrackCancel TrackCancel { get; set; }


        /// <summary>
        /// Keys are collection element names exactly as reader.Name returns them, prefix included.
        /// Values are the child element names deserialized one by one. Dictionary.Add throws on a
        /// duplicate key.
        /// </summary>
        public Vfr2EsriManager(string destGdb, VfrOperationTypeEnum vfrOperationType)
        {
            // 1) Slovník vstupních atributů pro VFR transfery navázaný na deklarační třidu a prefix vstupního převodového souboru VFR;
            //    jako hodnota je chápán název elementu souboru (včetně prefixu)
            _vfrOperationType      = vfrOperationType;
            _xmlElementsDeserial   = new Dictionary<string, string>();
            _xmlElementsDeserial.Add("vf:Hlavicka",            "vf:Hlavicka");           // Známý problém - více typů…
            _xmlElementsDeserial.Add("vf:Parcely",             "vf:Parcela");
            _xmlElementsDeserial.Add("vf:StavebniObjekty",     "vf:StavebniObjekt");
            _xmlElementsDeserial.Add("vf:AdresniMista",        "vf:AdresniMisto");
            _xmlElementsDeserial.Add("vf:Ulice",               "vf:Ulice");
            _xmlElementsDeserial.Add("vf:Obce",                "vf:Obec");
            _xmlElementsDeserial.Add("vf:KatastralniUzemi",    "vf:KatastralniUzemi");
            _xmlElementsDeserial.Add("vf:CastiObci",           "vf:CastObce");
            _xmlElementsDeserial.Add("vf:Zsj",                 "vf:Zsj");
            _xmlElementsDeserial.Add("vf:Mop",                 "vf:Mop");
            _xmlElementsDeserial.Add("vf:Momc",                "vf:Momc");
            _xmlElementsDeserial.Add("vf:ZaniklePrvky",        "vf:ZaniklyPrvek");
            _xmlElementsDeserial.Add("vf:SpravniObvody",       "vf:SpravniObvod");
            _xmlElementsDeserial.Add("vf:Pou",                 "vf:Pou");
            _xmlElementsDeserial.Add("vf:Orp",                 "vf:Orp");
            _xmlElementsDeserial.Add("vf:Okresy",              "vf:Okres");
            _xmlElementsDeserial.Add("vf:Vusc",                "vf:Vusc");
            _xmlElementsDeserial.Add("vf:RegionySoudrznosti",  "vf:RegionSoudrznosti");
            _xmlElementsDeserial.Add("vf:Staty",               "vf:Stat");
            _xmlElementsDeserial.Add("vf:VolebniOkrsek",       "vf:VO");

            // 2) Kontejnery pro typy prvků: příslušné pro základní XrfGML reprezentaci a pro interní  reprezentaci technických dat.
            List<IGdbFeaturesContainer> featureContainers = new List<IGdbFeaturesContainer>();
            _vfrFeatureTypesContainer = VfrFeatureContainer.Instance;
            featureContainers.Add(_vfrFeatureTypesContainer);
            IGdbFeaturesContainer esriSysTypesContainer = SysFeaturesContainer.Instance;
            featureContainers.Add(esriSysTypesContainer);

            // 3) Kontejnery pro domény
            List<IGdbDomainsContainer> domainContainers = new List<IGdbDomainsContainer>();
            IGdbDomainsContainer vfrTypesDomainsCont = VfrDomainsContainer.Instance;   // Ty zde nebudou potřeba, ale je dobré je tu mít kvůli možným aktualizacím ciloveho GDB v budoucnosti. 
            domainContainers.Add(vfrTypesDomainsCont);
            IGdbDomainsContainer esriSysTypesDomainsCont = SysDomainsContainer.Instance;
            domainContainers.Add(esriSysTypesDomainsCont);

            // 4) Definice Full-text-search polí a jejich plnění
            _allFtsFieldCalcDefs = new List<IFtsFieldCalcDef>() { new FtsFields.FtsFieldAddressDef(), new FtsFields.FtsFieldKatUzCisParDef(), new FtsFields.FtsFieldUliceDef() };

            // 5) Typy vytvářených prvků (pro následné určení typů prvků, které je nutné pro pole FTS dotahovat z odkazovaných tabulek)
            _importedFeatureTypes = new List<Type>();

            // 6) Třída pro dotahování geometrie z VFR zdroje a vkládání vs cíle
            IGeometryConverter geomConverter = new Gml2EsriConverter(); 

            // 6) Inicializační inst. DotNet2Esri exportu
            this.DotNet2Esri = new DotNet2EsriManager(destGdb, featureContainers, domainContainers, geomConverter);
        }

        /// <summary>
        /// Hlavní metoda exportu - načítá vstupní .VFR XML a provádí export atributů vs cíl
        /// </summary>
        /// <param name="vfrFilePath">Vstupní VFR XML soubor</param>
        /// <param name="calcFtsFields">Vynucení dopočtení hodnot FTS (Full-text search) atributů</param>
        /// <param name="doCheckAttribsGdb">Zda se má očekávat, že cílový Esri Geodatabase bude mít sjednocenou (preprocessed) strukturu atributů</param>
        /// <param name="skipInvalidFeatures">Pokud je aktivní, tak špatné VFR prvky, u kterych nelze odvodit GDB vrstvu, se přeskakují a nepografuje se na jejich místě výjimka</param>
        /// <param name="updateBackup">Zda se má nejdříve provést záloha Gdb FileGdb do scratch adresáře</param>
        public void Execute(string vfrFilePath, DateTime vfrMetadataDate, bool calcFtsFields, bool doCheckAttribsGdb, bool skipInvalidFeatures, bool updateBackup, string scratchFolder)
        {
            // 0) Nejdříve zjistím typ aktuálního vfr souboru
            this._currVfrFileType = GetVfrFileType(vfrFilePath); 

            // 1) Prověřím platnost zprac. GDB z hlediska existence sjednocené struktury atributů
            if (doCheckAttribsGdb)
            {
                DotNet2Esri.EsriWorkspace.CheckAttributesGdb();
            }

            // 4) Otevření VFR XML streamu
            XmlReaderSettings readerSettings = new XmlReaderSettings();
            readerSettings.IgnoreComments      = true;
            readerSettings.IgnoreWhitespace    = true;

            using (var reader = XmlReader.Create(vfrFilePath, readerSettings))
            {
                _logger.Info("Prevod Vfr do Esri GDB zahajen.");
                reader.MoveToContent();

                while (!reader.EOF)
                {
                    string elementName = reader.Name;
                    if (reader.NodeType == XmlNodeType.Element && _xmlElementsDeserial.ContainsKey(elementName))
                    {
                        string childElementName = string.Empty;

                        if (_xmlElementsDeserial.TryGetValue(elementName, out childElementName))
                        {
                            // 0) Ověřím akci uživatele
                            if (TrackCancel != null && !TrackCancel.Continue())
                                throw new OperationCanceledException();

                            // Names are compared without the "vf:" prefix and case-insensitively.
                            // The skip branch advances one node, and the rest of the block is then
                            // passed node by node by the else branch.
                            if (Config.ConfigFile.FeatureClassesToSkip.Contains(childElementName.Replace(VFR_NAME_PREFIX, ""), StringComparer.OrdinalIgnoreCase))
                            {
                                reader.Read();
                                _logger.Warn($"Vynechávám třídu prvků {childElementName}");

                                continue;
                            }

                            // After the subtree reader is disposed, the main reader sits on the
                            // collection's end element, which the else branch then reads past.
                            var vfrFeaturesSet = DeserializeVfrFeatures(reader, childElementName);
                            // An empty set is skipped here because the branches below index
                            // element 0.
                            if (vfrFeaturesSet.Count == 0)
                            {
                                reader.Read();
                                continue;
                            }
                            string geomLogFolder = string.Empty;

                            // Příprava adresáře pro loggování možných neshod formátů geometrie při imporu do zálohy Gdb
                            if (updateBackup)
                            {
                                // Without a backup, an empty folder path is passed to Delete and
                                // Update.
                                geomLogFolder = Path.Combine(scratchFolder, Path.GetFileNameWithoutExtension(vfrFilePath));
                            }

                            // 6) Kvůli interní potřebě inc.škrtnu jednotlivé sady prvků už nyní, když v rámci import-workflow budou vytvář. ve větším rozsahu závěrečná data
                            if (vfrFeaturesSet[0].GetType() == typeof(VfrMetadataFeature))
                            {
                                ((vfrFeaturesSet[0] as VfrMetadataFeature).Datum) = vfrMetadataDate;
                                // The header date is replaced by the supplied date. Metadata is
                                // written only after all data and FTS fields have been processed.
                                _vfrMetadataFeatures = vfrFeaturesSet;
                            }
                            else if (vfrFeaturesSet[0].GetType() == typeof(ZaniklyPrvekFeature))
                            {
                                // Deletions run for both import and update, in the order the
                                // blocks appear in the file.
                                var zaniklModels = GetDeleteMetadata(vfrFeaturesSet);
                                DotNet2Esri.Delete(zaniklModels, geomLogFolder);
                            }
                            else if (_vfrOperationType == VfrOperationTypeEnum.Import)
                            {
                                // The recorded types later limit FTS recalculation to definitions
                                // whose source type was imported.
                                _importedFeatureTypes.Add(vfrFeaturesSet[0].GetType());
                                DotNet2Esri.Import(vfrFeaturesSet, skipInvalidFeatures);
                            }
                            else if (_vfrOperationType == VfrOperationTypeEnum.Update)
                            {
                                DotNet2Esri.Update(vfrFeaturesSet, skipInvalidFeatures, geomLogFolder);
                            }
                        }
                    }
                    else
                    {
                        reader.Read();
                    }
                }
            }

            // This is a second cancellation check, so no post-processing starts after the user
            // cancels during the last block.
            if (TrackCancel != null && !TrackCancel.Continue())
                throw new OperationCanceledException();

            if (skipInvalidFeatures)
            {
                DotNet2Esri.WriteFeatureSkipLog(Path.GetFileNameWithoutExtension(vfrFilePath));
            }

            // Na konec smazat destene FGDB pokud existuje
            if (updateBackup)
            {
                DotNet2Esri.CleanupBackupFgdb();
            }
           
            // Dopočet FTS polí 
            if (_vfrOperationType == VfrOperationTypeEnum.Import & calcFtsFields)
            {
                List<IFtsFieldCalcDef> calcDefs = GetFtsCalcDefs();
                if (calcDefs.Count > 0)
                {
                    DotNet2Esri.CalculateFtsFields(calcDefs, false);
                }
            }
            else if (_vfrOperationType == VfrOperationTypeEnum.Update)
            {
                List<IFtsFieldCalcDef> allUpdateFtsCalcDefs = DotNet2Esri.EsriWorkspace.GetFtsFieldDefsToCalc(_allFtsFieldCalcDefs);
                if (allUpdateFtsCalcDefs.Count > 0)
                {
                    DotNet2Esri.CalculateFtsFields(allUpdateFtsCalcDefs, true);
                }
            }

            // Na závěr se vyexportují metadata
            _logger.Info("Zapisuji metadata...");
            DotNet2Esri.InsertDirectly(_vfrMetadataFeatures);
            _logger.Info("Prevod uspesne dokoncen.\n");
        }

        /// <summary>
        /// Vrátí poslední datum záznamu reprezentujícího aktualizaci VFR převodu v rámci VFRMetadata datasetu.
        /// </summary>
        /// <returns></returns>
        public DateTime? GetLastUpdateDate()
        {
            // The filter excludes ST_UVOH files. A stored value that is not a DateTime makes the
            // cast below throw.
            object lastUpdateDate = DotNet2Esri.EsriWorkspace.GetLastValue("VFRMetadata", "Datum", 
                $"TypSouboru IN ('{VFRFILETYPE_OBUKSH}','{VFRFILETYPE_STUKSH}','{VFRFILETYPE_STZKSH}')");

            return ((lastUpdateDate != null) ? (DateTime?)lastUpdateDate : null);
        }


        /// <summary>
        /// Metoda, která prověří v zadané geodatabázi, zda nejsou v zadané tabulce naplněny daty.
        /// Cílem je odhalit, že pro stát již byly VFR data do mapové vrstvy naimportována.
        /// </summary>
        public bool StatAlreadyImported()
        {
            return DotNet2Esri.EsriWorkspace.CheckIfValueExists("VFRMetadata", "TypSouboru", VFRFILETYPE_STUKSH);
        }


        /// <summary>
        /// Metoda, která prověří v zadané geodatabázi, zda nejsou v zadané tabulce naplněny daty.
        /// Cílem je odhalit, že pro konkrétní obec již byly VFR data do mapové vrstvy naimportována.
        /// </summary>
        public bool ObecAlreadyImported(string obecKod)
        {
            return DotNet2Esri.EsriWorkspace.CheckIfValueExists("Obec", "Kod", obecKod);            
        }


        /// <summary>
        /// Metoda, která prověří, jestli již existuje v tabulce VolebniOkrsek nějaký záznam.
        /// </summary>
        public bool VolebniOkrskyAlreadyImported()
        {
            return !DotNet2Esri.EsriWorkspace.CheckIfDatasetEmpty("VolebniOkrsek");
        }

        /// <summary>
        /// Výstup praovního adresáře - zejména pro následné loggování při POU.
        /// </summary>
        public string GetWorkspacePathName()
        {
            return DotNet2Esri.EsriWorkspace.Workspace.PathName;
        }

        #region Private helpers section

        /// <summary>
        /// _importedFeatureTypes is filled only in Execute and is never cleared, so repeated calls
        /// on the same manager accumulate types.
        /// </summary>
        private List<IFtsFieldCalcDef> GetFtsCalcDefs()
        {
            List<IFtsFieldCalcDef> calcDefs = new List<IFtsFieldCalcDef>();
            if (this._allFtsFieldCalcDefs != null)
            {
                foreach(IFtsFieldCalcDef def in _allFtsFieldCalcDefs)
                {
                    if (_importedFeatureTypes.Contains(def.FtsFeatureType))
                    {
                        calcDefs.Add(def);
                    }
                }
            }
            return calcDefs;
        }

        /// <summary>
        /// Deserializace bloku na úrovni git:Prvek prvků odpovídající jednomu položce VFR streamu.
        /// Převod parametru - typ prvku codelist vs cil. model.
        /// </summary>
        /// <param name="reader">XML VFR reader</param>
        /// <param name="childElementName">Typ uvažovaného prvku vyjádřeného VFR XML - nově voláno pro jeden typ prvku</param>
        /// <returns>Kolekci typovaných vstupních prvků.</returns>
        private List<IGdbFeature> DeserializeVfrFeatures(XmlReader reader, string childElementName)
        {
            _logger.Info("Konvertuji prvky typu {0}...", childElementName);
            List<IGdbFeature> vfrFeatures = new List<IGdbFeature>();

            using (XmlReader xrSubtree = reader.ReadSubtree())
            {
				// The header key and element name are identical, so the subtree root is itself the
				// element to deserialize and is not advanced first.
				if (childElementName != "vf:Hlavicka")
					xrSubtree.MoveToContent();

                IGdbFeature vfrFeature = null;
                try
                {
                    // 1) Vytvoření vfr entity
                    vfrFeature = VfrFeaturesFactory.CreateVfrFeature(childElementName);
                    XmlSerializer serializer = null;

                    // SPUVHlavička, pozor, má jiný namespace (jen SPUVHlavička, jdeme cíleně)
                    if (childElementName == "vf:Hlavicka")
                    {
						// Only the special ST_UVOH header uses the SpecialniVymennyFormatTypy
						// namespace. Every other header uses VymennyFormatTypy.
						if (this._currVfrFileType == VFRFILETYPE_STUVOH)
						{
							serializer = new XmlSerializer(vfrFeature.GetType(), "urn:cz:isvs:ruian:schemas:SpecialniVymennyFormatTypy:v1");
						}
						else
						{
							serializer = new XmlSerializer(vfrFeature.GetType(), "urn:cz:isvs:ruian:schemas:VymennyFormatTypy:v1");
						}
                    }
                    else
                        serializer = new XmlSerializer(vfrFeature.GetType());

                    // 2) Načtení a deserializace jednotlivých prvků - v rámci iterace bloku prvků
                    foreach(XElement state in xrSubtree.SimpleStreamAxis(childElementName))
                    {
                        vfrFeature = (IGdbFeature)serializer.Deserialize(state.CreateReader());
                        vfrFeatures.Add(vfrFeature);
                    }                    
                }
                catch (Exception e)
                {
                    // The log shows the type of the last feature created or deserialized, or the
                    // element name if the factory failed. The rethrow keeps the original stack
                    // trace.
                    _logger.Fatal("Pri deserializaci prvku typu {0} doslo k chybe: {1}", (object)vfrFeature?.GetType() ?? childElementName, e.ToString());
                    throw;
                }
            }
            return vfrFeatures;
        }

        /// <summary>
        /// Metoda prověřuje a zjišťuje typ aktuálně vstupního VFR souboru. 
        /// Jedná se o mélky code-hack, při kterém, je nutné začít načítat od jádra nadřazeného elementu typu souboru
        /// a "ručně" poskakovat na další úroveň a starat se, aby nedošlo k NPE.
        /// </summary>
        /// <param name="inFile"></param>
        /// <returns></returns>
        private string GetVfrFileType(string inFile)
        {
            // Returns the content of the first vf:TypSouboru, or "" if there is none. With no
            // XmlResolver, external resources referenced by the file are not fetched.
            string fileType = "";
            using (XmlTextReader reader = new XmlTextReader(inFile))
            {
                reader.XmlResolver = null;
                reader.MoveToContent();

                while (reader.Read())
                {
                    if (reader.NodeType == XmlNodeType.Element && reader.Name == "vf:TypSouboru")
                    {
                        fileType = reader.ReadElementContentAsString();
                        break;
                    }
                }
            }

            return fileType;
        }


        /// <summary>
        /// Groups deleted feature ids by target dataset. Each id goes to every output and related
        /// dataset of its type, so type datasets A and B with related C and PrvekId 5 give A:[5],
        /// B:[5] and C:[5]. Unknown type codes are logged and skipped, and duplicate ids are kept.
        /// </summary>
        private Dictionary<string, List<long>> GetDeleteMetadata(List<IGdbFeature> zaniklePrvky)
        {
            _logger.Info("Zjistuji, ktere prvky jsou v cilove geodatabazi ke smazani...");

            Dictionary<string, List<long>> delSets = new Dictionary<string, List<long>>();

            foreach (IGdbFeature feature in zaniklePrvky)
            {
                ZaniklyPrvekFeature zaniklPrvek = (ZaniklyPrvekFeature)feature;

                Type prvekType = _vfrFeatureTypesContainer.GetFeatureTypeByCode(zaniklPrvek.TypPrvkuKod);
                if (prvekType == null)
                {
                    _logger.Info("K prvku {0} se nepodarilo nalezt odpovidajici dataset v cili.", zaniklPrvek.TypPrvkuKod);
                    continue;
                }

                IList<string> prvekOutDatasetNames = GdbFeatureHelper.GetOutDatasetNames(prvekType);
                IList<string> prvekRelatedDatasetNames = GdbFeatureHelper.GetRelatedDatasetNames(prvekType);
                IList<string> allPrvekDatasetNames = prvekOutDatasetNames.Concat(prvekRelatedDatasetNames).ToList();

                foreach (string prvekDatasetName in allPrvekDatasetNames)
                {
                    if (!delSets.ContainsKey(prvekDatasetName))
                    {
                        delSets.Add(prvekDatasetName, new List<long>());
                    }

                    delSets[prvekDatasetName].Add(zaniklPrvek.PrvekId);
                }
            }            

            return delSets;
        }
        #endregion
    }
}
