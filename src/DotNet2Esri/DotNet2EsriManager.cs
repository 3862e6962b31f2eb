/*
 * Applies batches of deserialized features to an Esri geodatabase. A full load inserts a batch as
 * is. A change batch deletes and reinserts the rows it replaces, then inserts new rows that pass
 * attribute and spatial checks. Deletions go through a deleter that also receives optional backup
 * and archive workspaces. Each batch call first stores the batch, its primary keys, its type and
 * that type's container in shared fields, and the private helpers read that state to build maps
 * from dataset name to feature ids. Those maps drive the inserter and deleter and the optional
 * backup copies, and they are merged into running insert and update records that the FTS field
 * calculation reads later.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RALRARIX.VFR.GdbFeature;
using System.Reflection;
using RALRARIX.VFR.GdbFeature.Attributes;
using NLog;
using ESRI.ArcGIS.Geometry;
using ESRI.ArcGIS.Geodatabase;
using RALRARIX.DotNet2Esri.Workspace;
using RALRARIX.DotNet2Esri.Helpers;
using ESRI.ArcGIS.ADF;
using Newtonsoft.Json;
using RALRARIX.DotNet2Esri.Interfaces;
using RALRARIX.DotNet2Esri.EsriGdbWorkers;
using RALRARIX.DotNet2Esri.SystemFeatures;

namespace RALRARIX.DotNet2Esri
{
    /// <summary>
    /// Import and Update overwrite the per-batch fields, so batches are processed one at a time.
    /// CalculateFtsFields, WriteFeatureSkipLog and CleanupBackupFgdb act on what earlier batch
    /// calls left behind.
    /// </summary>
    public class DotNet2EsriManager : IDotNet2EsriManager
    {
        #region Private members
        private string _destGdbPath;
        private IEsriGdbInserter _esriGdbInserter;
        private IEsriGdbUpdater _esriGdbUpdater;
        private IEsriGdbDeleter _esriGdbDeleter;
        private IGeometryConverter _geometryConverter;
        /// <summary>
        /// The batch most recently passed to Import or Update. The insert checks and the backups
        /// select features from it by id.
        /// </summary>
        private List<IGdbFeature> _currentFeatures;
        /// <summary>
        /// Primary keys of _currentFeatures in list order. Import stores this same list object
        /// under every main dataset key.
        /// </summary>
        private List<long> _currentFeaturesIds;
        private Type _currentFeatureType;
        private string _currentFeatureName;
        /// <summary>
        /// Passed by ref to every inserter call in Import and Update, so skipped features from all
        /// batches accumulate here until WriteFeatureSkipLog writes them.
        /// </summary>
        private List<IGdbFeature> _skippedFeatures;
        private List<IGdbFeaturesContainer> _featTypesContainers;
        /// <summary>
        /// The last container in _featTypesContainers whose FeatureTypes include the current type.
        /// It keeps its previous value when no container matches. It supplies FeatureRelations for
        /// the attribute check and type lookup for the spatial check.
        /// </summary>
        private IGdbFeaturesContainer _currentFeatureTypeContainer;
        /// <summary>
        /// Dataset name to the ids replaced by Update. Each Update replaces a dataset's entry
        /// rather than appending to it, so after two batches for one dataset only the second
        /// batch's ids remain.
        /// </summary>
        private Dictionary<string, List<long>> _completeUpdateMetadata;
        /// <summary>
        /// Dataset name to the inserted ids, filled by both Import and Update with the same
        /// replace-not-append rule. CalculateFtsFields merges it with the update record.
        /// </summary>
        private Dictionary<string, List<long>> _completeInsertMetadata;
        /// <summary>
        /// Null until InitBackupFgdb succeeds. While it is null, TryToBackupFeatures and
        /// CleanupBackupFgdb do nothing and Delete passes null to the deleter.
        /// </summary>
        private EsriWorkspace _currentBackupFgdb;
        private static Logger _logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Opened only when the configuration lists archive datasets, otherwise null. Only Delete
        /// hands it on.
        /// </summary>
        private EsriWorkspace _archiveEsriWorkspace;
        private List<string> _archiveDatasets;
        #endregion
        #region Public members
        public EsriWorkspace EsriWorkspace { get; set; }
        #endregion
        #region Constructors
        /// <summary>
        /// The target workspace is opened before the inserter and deleter are created, because they
        /// take its Workspace. The main inserter gets false as its last constructor argument, while
        /// the backup inserter in TryToBackupFeatures gets true.
        /// </summary>
        public DotNet2EsriManager(string destGdb, List<IGdbFeaturesContainer> featureTypesContainers, List<IGdbDomainsContainer> domainsContainer, IGeometryConverter geometryConverter)
        {
            _destGdbPath = destGdb;
            _featTypesContainers = featureTypesContainers;
            _geometryConverter = geometryConverter;
            _skippedFeatures = new List<IGdbFeature>();
            EsriWorkspace = new EsriWorkspace(destGdb, featureTypesContainers, domainsContainer, _geometryConverter);
            EsriWorkspace.Open();
            //pokud je definovan archiv ucelovych databazi, otevrem workspace pro tento archiv
            _archiveDatasets = Config.ConfigFile.Update.ArchiveDatasets;
            // A missing or empty archive list leaves _archiveEsriWorkspace null.
            if (_archiveDatasets != null && _archiveDatasets.Count > 0)
            {
                _archiveEsriWorkspace = new EsriArchiveWorkspace(destGdb, featureTypesContainers, domainsContainer, _geometryConverter, _archiveDatasets);
                _archiveEsriWorkspace.Open();
            }
            // Both records start empty and live as long as the manager, collecting ids across all
            // Import and Update calls.
            _completeInsertMetadata = new Dictionary<string, List<long>>();
            _completeUpdateMetadata = new Dictionary<string, List<long>>();
            _esriGdbInserter = new EsriGdbInserter(EsriWorkspace.Workspace, _geometryConverter, false);
            _esriGdbUpdater = new EsriGdbUpdater(EsriWorkspace.Workspace, _geometryConverter);
            _esriGdbDeleter = new EsriGdbDeleter(EsriWorkspace);
        }
        #endregion

        #region Public methods
        /// <summary>
        /// Treats the whole batch as new rows. Every id is recorded as inserted for every main
        /// output dataset, and all features go to the inserter with null metadata, so no id filter
        /// applies. Both the main and related flags are set; these are the argument positions where
        /// TryToBackupFeatures passes backupMainFeatures and backupRelFeatures.
        /// </summary>
        public void Import(List<IGdbFeature> deserializedVfrFeatures, bool skipInvalidFeatures)
        {
            // Must run first. It throws on an empty list because it reads the first element's
            // type.
            SetCurrentFeatureType(deserializedVfrFeatures);

            Dictionary<string, List<long>> metadataInsert = new Dictionary<string, List<long>>();
            IList<string> mainOutputDatasets = _currentFeatureType.GetOutDatasetNames();
            _currentFeatureType.GetRelatedDatasetNames();
            foreach (string dataset in mainOutputDatasets)
            {
                // All datasets share one list object, so a change made through one entry shows up
                // in all of them.
                metadataInsert.Add(dataset, _currentFeaturesIds);
            }

            foreach (string dataset in metadataInsert.Keys)
            {
                if (_completeInsertMetadata.Keys.Contains(dataset))
                    _completeInsertMetadata[dataset] = metadataInsert[dataset];
                else
                    _completeInsertMetadata.Add(dataset, metadataInsert[dataset]);
            }

            _esriGdbInserter.InsertGdbFeatures(_currentFeatures, null, false, true, true, skipInvalidFeatures, "", ref _skippedFeatures);
        }

        /// <summary>
        /// Processes a change batch in a fixed order. It finds which incoming ids already exist in
        /// each main dataset, deletes those rows and reinserts them from the batch, does the same
        /// for their related features, and finally inserts the remaining ids that pass the insert
        /// checks. The delete must come before the reinsert, and existing ids are kept out of the
        /// insert set, because a second row with the same key would fail the unique constraint.
        /// </summary>
        public void Update(List<IGdbFeature> deserializedVfrFeatures, bool skipInvalidFeatures, string backupFgdbPath)
        {
            SetCurrentFeatureType(deserializedVfrFeatures);
            
            // Backups are optional. With a null or empty path, InitBackupFgdb is not called and
            // the backup opened by an earlier call, if any, stays in use.
            if (!String.IsNullOrEmpty(backupFgdbPath))
            {
                InitBackupFgdb(backupFgdbPath);
            }
            // The count logged is the whole batch, before it is split into updates and inserts.
            _logger.Info("Zahajuji proces aktualizace {0}, celkem prvku v aktualnim zmenovem souboru: {1}", _currentFeatureName, _currentFeatures.Count);

            // Throws if any main output dataset is missing from the target, which aborts the whole
            // update before anything is deleted.
            Dictionary<string, List<long>> metadataUpdate = GetUpdateMetadataMainFeatures();
            
            foreach (string dataset in metadataUpdate.Keys)
            {
                if (_completeUpdateMetadata.Keys.Contains(dataset))
                    _completeUpdateMetadata[dataset] = metadataUpdate[dataset];
                else
                    _completeUpdateMetadata.Add(dataset, metadataUpdate[dataset]);
            }

            //smazu vsechny puvodni prvky
            _esriGdbDeleter.DeleteGdbFeatures(metadataUpdate, null, null, true);

            //update se provadi jako smazani puvodnich prvku a insert novych
            _esriGdbInserter.InsertGdbFeatures(_currentFeatures, metadataUpdate, false, true, false, skipInvalidFeatures, "", ref _skippedFeatures);
            // Runs after the reinsert and copies only the main features listed in metadataUpdate.
            // Backup failures are logged and never stop the update.
            TryToBackupFeatures(metadataUpdate, true, false, "Update");

            //update navazanych prvku
            if (_currentFeatureType.HasRelatedFeatures())
            {
                List<long> mainFeaturesIdsUpdate = new List<long>();
                foreach (string ds in metadataUpdate.Keys)
                {
                    mainFeaturesIdsUpdate.AddRange(metadataUpdate[ds]);
                }
                //jsou tam i duplicity
                mainFeaturesIdsUpdate = mainFeaturesIdsUpdate.Distinct().ToList();
                // Related ids come from the incoming batch's related features of these main ids,
                // not from a lookup in the target. The delete and reinsert below therefore use the
                // same id lists.
                Dictionary<string, List<long>> metadataUpdateRelatedFeatures = GetUpdateMetadataRelatedFeatures(mainFeaturesIdsUpdate);
                _esriGdbDeleter.DeleteGdbFeatures(metadataUpdateRelatedFeatures, null, null, true);
                // Here the main flag is false and the related flag true, the mirror of the
                // main-feature call above, so only related features are written.
                _esriGdbInserter.InsertGdbFeatures(_currentFeatures, metadataUpdateRelatedFeatures, false, false, true, skipInvalidFeatures, "", ref _skippedFeatures);
                TryToBackupFeatures(metadataUpdateRelatedFeatures, false, true, "Update");
            }

            // Built only after the updates, since the insert candidates are the batch ids that
            // metadataUpdate did not find in the target.
            Dictionary<string, List<long>> metadataInsert = GetInsertMetadata(metadataUpdate);
            foreach (string dataset in metadataInsert.Keys)
            {
                if (_completeInsertMetadata.Keys.Contains(dataset))
                    _completeInsertMetadata[dataset] = metadataInsert[dataset];
                else
                    _completeInsertMetadata.Add(dataset, metadataInsert[dataset]);
            }
            //insert novych prvku
            _esriGdbInserter.InsertGdbFeatures(_currentFeatures, metadataInsert, false, true, true, skipInvalidFeatures, "", ref _skippedFeatures);
            // Backs up both main and related inserted features under the Insert postfix, while the
            // earlier calls used Update.
            TryToBackupFeatures(metadataInsert, true, true, "Insert");
        }

        /// <summary>
        /// Unlike Import and Update, it does not touch the per-batch fields or the complete
        /// metadata. The caller supplies the dataset-to-ids map directly. The deleter receives the
        /// current backup and archive workspaces, either of which may be null, and false as its
        /// last argument where Update passes true.
        /// </summary>
        public void Delete(Dictionary<string, List<long>> metadataDelete, string backupFgdbPath)
        {
            if (!String.IsNullOrEmpty(backupFgdbPath))
            {
                InitBackupFgdb(backupFgdbPath);
            }

            _esriGdbDeleter.DeleteGdbFeatures(metadataDelete, _currentBackupFgdb, _archiveEsriWorkspace, false);
        }

        /// <summary>
        /// Inserts a batch without setting the current feature type, recording metadata or keeping
        /// skipped features. The local skipped list is dropped when the method returns.
        /// </summary>
        public void InsertDirectly(List<IGdbFeature> deserializedVfrFeatures)
        {
            List<IGdbFeature> skippedFeatures = new List<IGdbFeature>();
            _esriGdbInserter.InsertGdbFeatures(deserializedVfrFeatures, null, false, true, false, false, "", ref skippedFeatures);
        }

        /// <summary>
        /// Runs the FTS calculation once over every id inserted or updated by Import and Update so
        /// far, merged per dataset. It does nothing when no definitions are given.
        /// </summary>
        public void CalculateFtsFields(List<IFtsFieldCalcDef> ftsFieldDefs, bool isUpdate)
        {
            if (ftsFieldDefs != null && ftsFieldDefs.Count > 0 && _completeInsertMetadata != null && _completeUpdateMetadata != null)
            {

                //metadata INSERT a UPDATE spolecne
                Dictionary<string, List<long>> metadataInsertUpdate = _completeInsertMetadata.ToDictionary(m => m.Key, m => new List<long>(m.Value));
                // The insert lists were copied first so that appending update ids does not change
                // _completeInsertMetadata or the shared _currentFeaturesIds list. A dataset
                // present only in the update record is added with its stored list. Example: insert
                // {A: [1,2]} and update {A: [3], B: [4]} give {A: [1,2,3], B: [4]}.
                foreach (string dataset in _completeUpdateMetadata.Keys)
                {
                    if (metadataInsertUpdate.Keys.Contains(dataset))
                        metadataInsertUpdate[dataset].AddRange(_completeUpdateMetadata[dataset]);
                    else
                        metadataInsertUpdate.Add(dataset, _completeUpdateMetadata[dataset]);
                }
                EsriWorkspace.CalcFtsFields(ftsFieldDefs, metadataInsertUpdate, isUpdate);
            }
        }

        /// <summary>
        /// Recomputes FTS fields for every row in each definition's dataset, not just the rows
        /// touched by recent batches. It reads primary keys with a cursor and passes them to
        /// CalcFtsFields in batches of at most 1000. Unlike CalculateFtsFields, it rejects a null
        /// or empty definition list with ArgumentException instead of doing nothing.
        /// </summary>
        internal void CalculateFtsAllFeatures(List<IFtsFieldCalcDef> ftsFieldDefs)
        {
            if (ftsFieldDefs == null || ftsFieldDefs.Count <= 0)
            {
                throw new ArgumentException("ftsFieldsDefs jsou null nebo nemaji zadny prvek ke zpracovani!");
            }

            //vlozeni parametru do rekurzivniho volani
            Action<IFtsFieldCalcDef, String, List<long>> calcAction = (ftDef, tableName, idcka) => EsriWorkspace.CalcFtsFields(new List<IFtsFieldCalcDef>() { ftDef }, new Dictionary<string, List<long>>() { { tableName, idcka } }, false);
            foreach (IFtsFieldCalcDef fts in ftsFieldDefs)
            {
                //FTS jsou vzdy v main datasetu
                string tableName = fts.FtsDatasetName;
                // The key field name comes from the definition's feature type and must exist in
                // the table; FindField returns -1 when it does not.
                string pk = fts.FtsFeatureType.GetPrimaryKeyFieldName();

                // ComReleaser releases the table and cursor COM objects when the block ends, even
                // if an exception escapes.
                using (ComReleaser comReleaser = new ComReleaser())
                {

                    ITable ftsTable = (ITable)EsriWorkspace.GetDataset(tableName);
                    comReleaser.ManageLifetime(ftsTable);
                    int idCol = ftsTable.FindField(pk);


                    // A recycling cursor reuses one row object, so each key is read out before the
                    // next NextRow call.
                    ICursor ftsCursor = ftsTable.Search(null, true);
                    comReleaser.ManageLifetime(ftsCursor);

                    IRow ftsRow = null;
                    comReleaser.ManageLifetime(ftsRow);

                    List<long> ids = new List<long>();
                    while ((ftsRow = ftsCursor.NextRow()) != null)
                    {
                        // The value is parsed from its text form, so a null key throws. Example:
                        // 2500 rows produce calls with 1000, 1000 and then 500 ids.
                        ids.Add(Int64.Parse(ftsRow.get_Value(idCol).ToString()));
                        if (ids.Count >= 1000)
                        {
                            calcAction(fts, tableName, ids);
                            // The same list object is cleared and refilled after each call.
                            ids.Clear();
                        }
                    }
                    //spocitam posledni sadu
                    if (ids.Count > 0)
                    {
                        // Sends the remaining ids, fewer than 1000. An empty table makes no call
                        // at all.
                        calcAction(fts, tableName, ids);
                    }
                }
            }
        }

        /// <summary>
        /// Vypise do logu soubor vsechny nove id prvku pro INSERT pokud nenasla ze zadnym nadrazenym prvkem.
        /// To znamena, ze potomek (nove prvek) je neplatny.
        /// </summary>
        public void WriteFeatureSkipLog(string vfrFileName)
        {
            // Only does work when earlier inserts reported skipped features. The list is not
            // cleared here, so another call writes the same entries again.
            if (_skippedFeatures.Count > 0)
            {
                // foreach casts each entry to WriteSkipLogFeature, so every skipped item must be
                // of that type or an InvalidCastException is thrown.
                foreach (WriteSkipLogFeature feat in _skippedFeatures)
                {
                    feat.VfrFileName = vfrFileName;
                }

                List<IGdbFeature> skippedForeignKeys = new List<IGdbFeature>();
                // The skipped entries are themselves inserted as features through the main
                // inserter. Anything skipped during this insert goes into a local list and is
                // dropped.
                _esriGdbInserter.InsertGdbFeatures(_skippedFeatures, null, false, true, false, false, "", ref skippedForeignKeys);
            }
        }

        /// <summary>
        /// Pokud pri aktualizaci dojde k tomu, ze se smazou vsechny prvky v zalozenych tridach, vyhodi se z nich databaze (aby se
        /// v zalozce s db note databaz nezobrazovali).
        /// </summary>
        public void CleanupBackupFgdb()
        {
            // Does nothing when no backup workspace was ever opened.
            if(_currentBackupFgdb != null)
                _currentBackupFgdb.DeleteEmptyDatasets();
        }

        #endregion

        #region Private methods
        /// <summary>
        /// Copies the batch features selected by the id map into the backup workspace through a
        /// separate inserter built for it. The flags choose main and/or related features, and the
        /// postfix goes to the inserter. Nothing happens without an open backup or when every id
        /// list is empty. Any exception is logged as a warning so that the main operation
        /// continues.
        /// </summary>
        private void TryToBackupFeatures(Dictionary<string, List<long>> metadataInsertUpdate, bool backupMainFeatures, bool backupRelFeatures, string backupPostfix)
        {
            try
            {
                if (_currentBackupFgdb != null && metadataInsertUpdate != null && metadataInsertUpdate.Values.Any(val => val.Count > 0))
                {
                    _logger.Info("Provadim zalohu prvku...");
                    var skippedInserts = new List<IGdbFeature>();
                    EsriGdbInserter esriInserter = new EsriGdbInserter(_currentBackupFgdb.Workspace, _geometryConverter, true);
                    // Invalid features are always skipped here, and the skipped list is dropped.
                    esriInserter.InsertGdbFeatures(_currentFeatures, metadataInsertUpdate, true, backupMainFeatures, backupRelFeatures, true, backupPostfix, ref skippedInserts);
                }
            }
            catch (Exception e)
            {
                _logger.Warn("Pri zaloze prvku doslo k chybe, zaloha bude vynechana. Chyba: {0}", e.ToString());
            }
        }

        /// <summary>
        /// Opens the backup workspace on first use and switches only when the path changes. The
        /// stored PathName is compared with the argument plus ".gdb", so callers pass the path
        /// without the extension: "backup" matches "backup.gdb". Failures are logged and backup is
        /// skipped rather than aborting the operation.
        /// </summary>
        private void InitBackupFgdb(string backupFgdbPath)
        {
            try
            {
                if (_currentBackupFgdb == null)
                {
                    // Domains are passed as null for the backup workspace.
                    _currentBackupFgdb = new EsriBackupWorkspace(backupFgdbPath, _featTypesContainers, null, _geometryConverter);
                    _currentBackupFgdb.Open();
                }
                else if (_currentBackupFgdb.Workspace.PathName != String.Format("{0}.gdb", backupFgdbPath))
                {
                    // Before switching, the previous backup's empty datasets are removed, as
                    // CleanupBackupFgdb does at the end.
                    _currentBackupFgdb.DeleteEmptyDatasets();
                    _currentBackupFgdb = new EsriBackupWorkspace(backupFgdbPath, _featTypesContainers, null, _geometryConverter);
                    _currentBackupFgdb.Open();
                }
            }
            catch (Exception e)
            {
                _logger.Warn("Nepodarilo se inicializovat geodatabazi {0} pro zalohu, zaloha bude vynechana. {1}", backupFgdbPath, e.ToString());
            }
        }

        /// <summary>
        /// Sets the fields that every later step reads. It assumes the whole batch has the first
        /// element's type.
        /// </summary>
        private void SetCurrentFeatureType(List<IGdbFeature> deserializedVfrFeatures)
        {
            _currentFeatures = deserializedVfrFeatures;
            _currentFeaturesIds = _currentFeatures.Select(f => f.GetPrimaryKeyValue()).ToList();
            _currentFeatureType = deserializedVfrFeatures[0].GetType();
            _currentFeatureName = _currentFeatureType.GetFeatureName();
            foreach (IGdbFeaturesContainer featTypesContainer in _featTypesContainers)
            {
                // There is no break, so when several containers match, the last one wins.
                if (featTypesContainer.FeatureTypes.Contains(_currentFeatureType))
                    _currentFeatureTypeContainer = featTypesContainer;
            }
        }

        /// <summary>
        /// <para>Metoda zjisti vsechny ptoomky pro dany prvek pro UPDATE</para>
        /// <para>pokud aktualni UPDATE prvek zmeni sve IDKO na jiny, na ktery jsou navazane vfr potomci, je
        /// posouzeno, jestli je aktualni update validni (rodic + potomek)</para>
        /// <para>pokud aktualni prvek zmeni sve IDKO na takove, na ktere nejsou navazane zadni vfr potomci
        /// je update neplatny a prvek bude vyrazen </para>
        /// </summary>
        /// <param name="metadataUpdate"></param>
        private Dictionary<string, List<long>> GetInsertMetadata(Dictionary<string, List<long>> metadataUpdate)
        {
            Dictionary<string, List<long>> insertMetadata = new Dictionary<string, List<long>>();

            IList<string> mainOutputDatasets = _currentFeatureType.GetOutDatasetNames();
            IList<string> relatedOutputDatasets = _currentFeatureType.GetRelatedDatasetNames();
            
            // Fills one entry per main output dataset first, because the related step below reads
            // those entries.
            AddInsertMetadataMainFeatures(metadataUpdate, mainOutputDatasets, ref insertMetadata);
            

            if (_currentFeatureType.HasRelatedFeatures())
            {
                IDataset currentRelatedDataset = null;
                // With several main datasets, the point dataset is the one whose name selects the
                // main ids for related inserts.
                if (mainOutputDatasets.Count > 1)
                {
                    currentRelatedDataset = EsriWorkspaceHelper.GetFeatureOutDataset(EsriWorkspace.Workspace, _currentFeatureType, ESRI.ArcGIS.Geometry.esriGeometryType.esriGeometryPoint);
                }
                else
                {
                    currentRelatedDataset = EsriWorkspace.GetDataset(mainOutputDatasets[0]);
                }
                // The shortened dataset name must equal a key added by
                // AddInsertMetadataMainFeatures, otherwise the lookup below throws
                // KeyNotFoundException.
                var dbShortName = EsriWorkspaceHelper.GetDbShortName(currentRelatedDataset.Name, 1);
                List<long> mainIdsInsert = insertMetadata[dbShortName];
                List<IGdbFeature> mainInsertFeats = _currentFeatures.Where(f => mainIdsInsert.Contains(f.GetPrimaryKeyValue())).ToList();
                foreach (string relDataset in relatedOutputDatasets)
                {
                    _logger.Info("Zjistuji navazane prvky pro INSERT do tridy prvku {0}...", relDataset);
                    // Related features are gathered only from main features approved for insert,
                    // so children of a rejected parent are not inserted.
                    List<long> insertIdsRelated = mainInsertFeats.GetRelatedFeaturesForDataset(null, relDataset).Select(feat => feat.GetPrimaryKeyValue()).ToList();
                    insertMetadata.Add(relDataset, insertIdsRelated);
                }
            }
            foreach (string dataset in insertMetadata.Keys)
            {
                _logger.Info("Prvku pro INSERT v {0}: {1}", dataset, insertMetadata[dataset].Count);
            }
            
            return insertMetadata;
        }

        /// <summary>
        /// For each main dataset, the insert candidates are the batch ids that the update step did
        /// not find there. Example: batch ids [1,2,3] with update ids [2] give candidates [1,3].
        /// Candidates are approved by the attribute check, then adjusted by the configured spatial
        /// checks. With neither a parent relation nor a spatial check, the dataset gets an empty id
        /// list and nothing is inserted. metadataUpdate has a key for every dataset here because
        /// both maps come from GetOutDatasetNames of the same type.
        /// </summary>
        private void AddInsertMetadataMainFeatures(Dictionary<string, List<long>> metadataUpdate, IList<string> mainOutputDatasets, ref Dictionary<string, List<long>> insertMetadata)
        {
            //purgace id NEW updatu ze zmenoveho souboru a prvku v dotazovanem datasetu se provadi zvlast
            //pokud je id updatu new a zaroven je jako idko v cilove DB (prvek ve stavu original v CUZP) nemuze se provest update
            //protoze update selze na UNIQUE constraintu
            foreach (string dataset in mainOutputDatasets)
            {
                _logger.Info("Zjistuji prvky pro INSERT do tridy prvku {0}...", dataset);
                List<long> insertIds = new List<long>();
                List<long> idsInsertCandidates = _currentFeaturesIds.Except(metadataUpdate[dataset]).ToList(); //pokud ma insert to same id, jako update potom selze UNIQUE test
                if (idsInsertCandidates.Count > 0)
                {
                    List<IGdbFeature> featuresInsertCandidates = _currentFeatures.Where(f => idsInsertCandidates.Contains(f.GetPrimaryKeyValue())).ToList();
                    List<IGdbFeature> featuresInsert = new List<IGdbFeature>();

                    //atributova kontrola
                    List<Type> parentFeatures;
                    // A type missing from FeatureRelations leaves parentFeatures null, so the
                    // attribute check is skipped and only ADD spatial checks can approve ids.
                    _currentFeatureTypeContainer.FeatureRelations.TryGetValue(_currentFeatureType, out parentFeatures);
                    if (parentFeatures == null)
                    {
                        _logger.Debug("Typ {0} nema definovan zadny nadrazeny prvek, nelze provest kontrolu pro INSERT novych prvku.", _currentFeatureType.ToString());
                    }
                    else
                    {
                        featuresInsert.AddRange(GetFeaturesForInsertAttributeCheck(parentFeatures, featuresInsertCandidates));
                        insertIds.AddRange(featuresInsert.Select(f => f.GetPrimaryKeyValue()).ToList());
                        _logger.Trace("Pocet prvku pro INSERT zjistenych atributovou kontrolou: {0}.", insertIds.Count);
                    }

                    //prostorove kontroly
                    List<SpatialCheck> spatialChecks = Config.ConfigFile.Update.SpatialChecks.Where(c => c.VfrFeatureToCheck.ToLower() == _currentFeatureName.ToLower()).ToList();
                    // Only checks whose VfrFeatureToCheck equals the current feature name,
                    // ignoring case, are selected, and they run in configuration order.
                    if (spatialChecks.Count > 0)
                    {
                        RunInsertSpatialCheck(featuresInsertCandidates, featuresInsert, spatialChecks, ref insertIds);
                    }
                }
                // Added even when empty, so every main dataset has a key.
                insertMetadata.Add(dataset, insertIds);
            }
            
            
        }

        /// <summary>
        /// Applies each configured check in order to the id list built by the attribute step. ADD
        /// tests the candidates the attribute step rejected and appends those that pass. VALIDATE
        /// retests the attribute-approved features and keeps only those that pass, leaving ids
        /// added by ADD in place. The list is passed by ref because VALIDATE replaces it with a new
        /// list that the caller must see.
        /// </summary>
        private void RunInsertSpatialCheck(List<IGdbFeature> featuresInsertCandidates, List<IGdbFeature> featuresInsert, List<SpatialCheck> spatialChecks, ref List<long> featuresIdsInsert)
        {
            foreach (SpatialCheck spCheck in spatialChecks)
            {
                _logger.Info("Zjistuji, ktere nove prvky jsou urceny pro INSERT pomoci prostorove kontroly...");
                _logger.Trace("Pocet prvku pro INSERT pred prostorovou kontrolou {0}: {1}.", spCheck.CheckMethod.ToUpper(), featuresIdsInsert.Count);
                // A check whose method is not in the supported list is skipped; only the trace
                // logs show it.
                if (Config.SupportedCheckMethods.Where(r => r.ToString().ToUpper() == spCheck.CheckMethod.ToUpper()).ToList().Count > 0)
                {
                    if (spCheck.CheckMethod.ToUpper() == CheckMethodEnum.ADD.ToString().ToUpper())
                    {
                        //do kontroly pouze prvky, ktere nebyly puvodne urceny pro insert dane tridy atributy
                        List<IGdbFeature> featuresNotInsertedByAttributes = featuresInsertCandidates.Except(featuresInsert).ToList();
                        List<long> featsSuccessfulSpatialCheck = DoSpatialCheck(featuresNotInsertedByAttributes, spCheck);
                        // A null result means the check failed, and nothing is added.
                        if (featsSuccessfulSpatialCheck != null && featsSuccessfulSpatialCheck.Count > 0)
                        {
                            featuresIdsInsert.AddRange(featsSuccessfulSpatialCheck);
                        }
                    }
                    else if (spCheck.CheckMethod.ToUpper() == CheckMethodEnum.VALIDATE.ToString().ToUpper())
                    {
                        List<long> featInsertByValidateMethod = DoSpatialCheck(featuresInsert, spCheck);
                        // Example: attribute-approved [1,3], ADD-added [5] and VALIDATE passing
                        // [3] give ([1,3,5] minus [1,3]) union [3] = [5,3]. A null result from a
                        // failed check leaves the list unchanged.
                        if (featInsertByValidateMethod != null)
                            featuresIdsInsert = featuresIdsInsert.Except(featuresInsert.Select(f => f.GetPrimaryKeyValue())).Union(featInsertByValidateMethod).ToList();
                    }
                }
                _logger.Trace("Pocet prvku pro INSERT po prostorove kontrole {0}: {1}.", spCheck.CheckMethod.ToUpper(), featuresIdsInsert.Count);
            }
        }


        /// <summary>
        /// Do inserty se vraceji prvky, ktere maji jako nadrazeny atribut alespon jeden prvek z geodatabaze
        /// </summary>
        /// <param name="parentFeatures"></param>
        /// <param name="featuresInsertCandidates"></param>
        /// <returns></returns>
        private List<IGdbFeature> GetFeaturesForInsertAttributeCheck(List<Type> parentFeatures, List<IGdbFeature> featuresInsertCandidates)
        {
            _logger.Info("Zjistuji, ktere nove prvky jsou urceny pro INSERT pomoci atributove kontroly...");
            List<IGdbFeature> featuresInsert = new List<IGdbFeature>();
            // A candidate passes if its key to any one of the parent types is found in the target.
            // Results from several parents are merged without duplicates.
            foreach (Type parentFeature in parentFeatures)
            {
                // An empty field name means there is no foreign key to this parent, so that parent
                // is skipped with a warning.
                string foreignKeyFieldName = _currentFeatureType.GetForeignKeyFieldName(parentFeature);
                if (foreignKeyFieldName == String.Empty)
                {
                    _logger.Warn("Nepodarilo se provest kontrolu prvku pro INSERT, nebylo nalezeno pole s cizim klicem nadrazeneho prvku.");
                    continue;
                }
                //zjisteni vsech id z nadrazeneho prvku
                List<long> parentCheckIds = featuresInsertCandidates.Select(f => Convert.ToInt64(f.GetFieldValue(foreignKeyFieldName))).ToList();

                IList<string> parentDatasetOutNames = parentFeature.GetOutDatasetNames();
                IDataset parentIdDataset = null;
                // Parents written to several datasets are checked in their point dataset.
                if (parentDatasetOutNames.Count > 1)
                {
                    parentIdDataset = EsriWorkspaceHelper.GetFeatureOutDataset(EsriWorkspace.Workspace, parentFeature, ESRI.ArcGIS.Geometry.esriGeometryType.esriGeometryPoint);
                }
                else
                {
                    parentIdDataset = EsriWorkspace.GetDataset(parentDatasetOutNames[0]);
                }

                string parentPrimaryKeyFieldName = parentFeature.GetPrimaryKeyFieldName();
                string datasetPkFieldName = EsriWorkspaceHelper.GetDbFieldName(parentIdDataset, parentPrimaryKeyFieldName);

                //zjisteni, ktere prvky se najdou v dotazovanem datasetu
                List<long> existingParentIds = EsriWorkspaceHelper.GetExistingIds(parentIdDataset, parentCheckIds, datasetPkFieldName);
                // Convert.ToInt64 turns a null foreign key into 0, so such a candidate passes only
                // if the parent dataset holds id 0.
                List<IGdbFeature> candidatesForInsert = featuresInsertCandidates.Where(f => existingParentIds.Contains(Convert.ToInt64(f.GetFieldValue(foreignKeyFieldName)))).ToList();
                //od nich odeberu ty, ktere jsou jiz v seznamu
                featuresInsert.AddRange(candidatesForInsert.Except(featuresInsert).ToList());
            }
            return featuresInsert;
        }

        /// <summary>
        /// Vrati vsechny id prvku, ktere maji polygonovou geometrii
        /// </summary>
        /// <param name="featuresToCheck"></param>
        private List<long> GetIdsNonEmptyPolygons(List<IGdbFeature> featuresToCheck)
        {
            _logger.Info("Vyrazuji polygonove prvky, ktere nemaji geometrii...");
            List<long> featureIds = new List<long>();
            IList<FieldInfoAttribute> allGeomFields = _currentFeatureType.GetFields("Geometry");
            foreach (IGdbFeature feat in featuresToCheck)
            {
                bool featHasGeom = true;
                // A feature is listed as soon as one non-null geometry field has a type the
                // converter maps to polygon. Null fields are ignored, so a feature whose geometry
                // fields are all null is not listed.
                foreach (FieldInfoAttribute geomField in allGeomFields)
                {
                    object geoObj = feat.GetFieldValue(geomField.Name);
                    //pokud je null preskakuji ho
                    if (geoObj != null)
                    {
                        if (_geometryConverter.GetEsriGeomType(geoObj.GetType()) == esriGeometryType.esriGeometryPolygon)
                        {
                            featHasGeom = false;
                            break;
                        }
                    }
                }
                if (!featHasGeom)
                {
                    featureIds.Add(feat.GetPrimaryKeyValue());
                }
            }
            return featureIds;
        }

        /// <summary>
        ///  Metoda zjisti pro danou sadu gdb featur vsechny id prvku v cilove geodatabazi, kterou se bude pouzivat
        ///  pro provedeni UPDATE.
        ///  Vraci dvojici, prvni item je id tabulky, druhy id prvku urcenych pro update
        /// </summary>
        /// <returns></returns>
        private Dictionary<string, List<long>> GetUpdateMetadataMainFeatures()
        {
            _logger.Info("Zjistuji, ktere prvky v cilove geodatabazi jsou urceny pro update...");

            Dictionary<string, List<long>> updateMetadata = new Dictionary<string, List<long>>();

            //najit tridu
            IList<string> outputDatasets = _currentFeatureType.GetOutDatasetNames();
            foreach (string dataset in outputDatasets)
            {
                IDataset datasetOc = EsriWorkspace.GetDataset(dataset);
                // A missing dataset throws instead of being skipped, which ends the whole Update.
                if (datasetOc == null) throw new Exception(string.Format("Dataset {0} neexistuje v cilovem workspace, vynechavam UDPATE pro tento dataset...", dataset));
                string datasetIdFieldName = EsriWorkspace.GetEsriDatasetDef(dataset).PrimaryKeyFieldName;
                // Only ids of the current batch that already exist in the dataset are returned, so
                // the map lists the rows to be replaced. A batch of entirely new features gives
                // empty lists.
                List<long> featurIds = EsriWorkspaceHelper.GetExistingIds(datasetOc, _currentFeaturesIds, datasetIdFieldName);
                updateMetadata.Add(dataset, featurIds);
            }

            foreach (string dataset in updateMetadata.Keys)
            {
                _logger.Info("Prvku pro UPDATE v {0}: {1}", dataset, updateMetadata[dataset].Count);
            }

            return updateMetadata;
        }

        /// <summary>
        /// Builds the related-dataset map for Update from the batch itself. For each related
        /// dataset, it lists the ids of the batch's related features that belong to the given main
        /// ids. Each related dataset must exist in the target or the method throws.
        /// </summary>
        private Dictionary<string, List<long>> GetUpdateMetadataRelatedFeatures(List<long> mainFeaturesIdsUpdate)
        {
            _logger.Info("Zjistuji, ktere navazane prvky v cilove geodatabazi jsou urceny pro update...");
            Dictionary<string, List<long>> updateMetadata = new Dictionary<string, List<long>>();
            IList<string> mainOutputDatasets = _currentFeatureType.GetOutDatasetNames();
            IList<string> relatedOutputDatasets = _currentFeatureType.GetRelatedDatasetNames();
            foreach (string dataset in relatedOutputDatasets)
            {
                IDataset relatedDataset = EsriWorkspace.GetDataset(dataset);
                if (relatedDataset == null) throw new Exception(string.Format("Dataset {0} neexistuje v cilovem workspace, vynechavam UDPATE pro tento dataset...", dataset));
                string datasetIdFieldName = EsriWorkspace.GetEsriDatasetDef(dataset).PrimaryKeyFieldName;
                List<long> relatedIds = _currentFeatures.GetRelatedFeaturesForDataset(mainFeaturesIdsUpdate, dataset).Select(feat => feat.GetPrimaryKeyValue()).ToList();
                updateMetadata.Add(dataset, relatedIds);
            }

            foreach (string dataset in updateMetadata.Keys)
            {
                _logger.Info("Prvku pro UPDATE v {0}: {1}", dataset, updateMetadata[dataset].Count);
            }

            return updateMetadata;
        }

        /// <summary>
        /// Returns ids of features whose geometry stands in the configured relation to features of
        /// another type. An empty input gives an empty list. Any error, including an unsupported
        /// operator or a missing target type or dataset, is logged and gives null, which callers
        /// treat as a failed check rather than as no matches.
        /// </summary>
        private List<long> DoSpatialCheck(List<IGdbFeature> featuresToCheck, SpatialCheck spCheck)
        {
            _logger.Trace("Spoustim prostorovou kontrolu {0}...", spCheck.CheckMethod.ToUpper());
            List<long> featuresIdsInRel = new List<long>();
            if (featuresToCheck.Count == 0) return featuresIdsInRel;
            try
            {

                if (Config.SupportedSpatialCheckRelations.Where(r => r.ToString() == spCheck.SpatialRelationOper.ToUpper()).ToList().Count == 0)
                {
                    throw new Exception(String.Format("Prostorovy operator {0} definovany v konfiguracnim souboru neni podporovan.", spCheck.SpatialRelationOper));
                }

                Type featureType = _currentFeatureType;
                
                // The type to check against is looked up by name only in the current feature's
                // container.
                Type featureTypeToCheck = _currentFeatureTypeContainer.GetFeatureTypeByName(spCheck.FeatureToCheckAgainst);
                if (featureTypeToCheck == null)
                {
                    throw new Exception(String.Format("Nepodarilo se nalezt odpovidajici typ prvku k {0}.", spCheck.FeatureToCheckAgainst));
                }

                IList<string> outputDatasets = featureTypeToCheck.GetOutDatasetNames();
                string outputDatasetName = String.Empty;
                // WITHIN needs a polygon output dataset of the target type; the first one found is
                // used.
                if (spCheck.SpatialRelationOper.ToUpper() == SpatialRelOperationEnum.WITHIN.ToString())
                {
                    if (!outputDatasets.Any(d => EsriWorkspace.GetEsriDatasetDef(d).EsriGeometryType == esriGeometryType.esriGeometryPolygon))
                    {
                        throw new Exception(String.Format("Prvek {0} nema zadny vystupni dataset typu polygon.", _currentFeatureName));
                    }
                    outputDatasetName = outputDatasets.First(d => EsriWorkspace.GetEsriDatasetDef(d).EsriGeometryType == esriGeometryType.esriGeometryPolygon);
                }
                else if (spCheck.SpatialRelationOper.ToUpper() == SpatialRelOperationEnum.CONTAINS.ToString())
                {
                    // For CONTAINS the target dataset is chosen by preference: point, then
                    // polyline, then polygon.
                    if (outputDatasets.Any(d => EsriWorkspace.GetEsriDatasetDef(d).EsriGeometryType == esriGeometryType.esriGeometryPoint))
                    {
                        outputDatasetName = outputDatasets.First(d => EsriWorkspace.GetEsriDatasetDef(d).EsriGeometryType == esriGeometryType.esriGeometryPoint);
                    }
                    else if (outputDatasets.Any(d => EsriWorkspace.GetEsriDatasetDef(d).EsriGeometryType == esriGeometryType.esriGeometryPolyline))
                    {
                        outputDatasetName = outputDatasets.First(d => EsriWorkspace.GetEsriDatasetDef(d).EsriGeometryType == esriGeometryType.esriGeometryPolyline);
                    }
                    else if (outputDatasets.Any(d => EsriWorkspace.GetEsriDatasetDef(d).EsriGeometryType == esriGeometryType.esriGeometryPolygon))
                    {
                        outputDatasetName = outputDatasets.First(d => EsriWorkspace.GetEsriDatasetDef(d).EsriGeometryType == esriGeometryType.esriGeometryPolygon);
                    }
                }

                IDataset datasetToCheckAgainst = EsriWorkspace.GetDataset(outputDatasetName);

                if (datasetToCheckAgainst == null)
                {
                    throw new Exception(String.Format("Dataset {0} nebyl v cili nalezen.", outputDatasetName));
                }

                //check relation

                SpatialRelOperationEnum spatialRelOp = SpatialRelOperationEnum.NONE;
                if (spCheck.SpatialRelationOper.ToUpper() == SpatialRelOperationEnum.CONTAINS.ToString())
                {
                    spatialRelOp = SpatialRelOperationEnum.CONTAINS;
                }
                else if (spCheck.SpatialRelationOper.ToUpper() == SpatialRelOperationEnum.WITHIN.ToString())
                {
                    spatialRelOp = SpatialRelOperationEnum.WITHIN;
                }

                foreach (IGdbFeature feature in featuresToCheck)
                {
                    // Each geometry field is tested in turn, and a feature counts once, as soon as
                    // one field matches.
                    IList<FieldInfoAttribute> geomFields = featureType.GetFields("Geometry");
                    foreach (FieldInfoAttribute geomField in geomFields)
                    {
                        object objGeom = feature.GetFieldValue(geomField.Name);
                        if(objGeom == null)
                        {
                            continue;
                        }
                        // For CONTAINS, only polygon geometries of the checked feature are tested
                        // against the target features.
                        IGeometry geomToCheck = _geometryConverter.ToEsriGeometry(objGeom);
                        //pokud je kontejnment, zajimaji me pouze polygony
                        if(spatialRelOp == SpatialRelOperationEnum.CONTAINS && geomToCheck.GeometryType != esriGeometryType.esriGeometryPolygon)
                        {
                            continue;
                        }

                        if (geomToCheck != null)
                        {
                            // Assigning SpatialReference labels the geometry with the target's
                            // reference without projecting it, so the source coordinates are taken
                            // to be in that system already.
                            geomToCheck.SpatialReference = ((IGeoDataset)datasetToCheckAgainst).SpatialReference;
                            if (IsSpatialRelation(geomToCheck, datasetToCheckAgainst, spatialRelOp))
                            {
                                if (!featuresIdsInRel.Contains(feature.GetPrimaryKeyValue()))
                                {
                                    featuresIdsInRel.Add(feature.GetPrimaryKeyValue());
                                    break;
                                }
                            }
                        }
                    }

                }
            }
            catch(Exception e)
            {
                _logger.Error("Pri prostorove kontrole doslo k chybe, kontrola bude vynechana. \nChyba: {0}.", e.ToString());
                // Null rather than an empty list, so callers can tell a failed check apart from
                // one with no matches.
                featuresIdsInRel = null;
            }

            return featuresIdsInRel;
        }

        /// <summary>
        /// Answers whether any feature in the target class satisfies the relation with the given
        /// geometry. WITHIN asks whether the geometry lies within a target feature; CONTAINS asks
        /// whether it contains one. A dataset that is not a feature class throws.
        /// </summary>
        private bool IsSpatialRelation(IGeometry geomToCheck, IDataset datasetToCheckAgainst, SpatialRelOperationEnum spatialRelOp)
        {
            bool result = false;
            IFeatureClass fc = datasetToCheckAgainst as IFeatureClass;
            if (fc == null)
            {
                throw new Exception(String.Format("Dataset {0} neni typu FeatureClass.", datasetToCheckAgainst.BrowseName));
            }

            // ComReleaser frees the cursor when the block ends.
            using (ComReleaser comReleaser = new ComReleaser())
            {
                ISpatialFilter geomFilter = new SpatialFilterClass();

                geomFilter.Geometry = geomToCheck;
                geomFilter.GeometryField = fc.ShapeFieldName;
                if (spatialRelOp == SpatialRelOperationEnum.CONTAINS)
                {
                    geomFilter.SpatialRel = esriSpatialRelEnum.esriSpatialRelContains;
                }
                else if (spatialRelOp == SpatialRelOperationEnum.WITHIN)
                {
                    geomFilter.SpatialRel = esriSpatialRelEnum.esriSpatialRelWithin;
                }
                // An empty where clause applies no attribute filter, so only geometry decides.
                geomFilter.WhereClause = "";

                IFeatureCursor features = fc.Search(geomFilter, true);
                comReleaser.ManageLifetime(features);
                // Only the first hit is fetched; one matching feature is enough.
                if (features.NextFeature() != null)
                {
                    result = true;
                }
            }
            return result;
        }
        #endregion
    }
}
