/*
 * Wraps an ESRI geodatabase workspace used as the target for writing feature data. The constructor
 * only stores the path, the feature-type and domain containers and the geometry converter; Open
 * gets the workspace and runs InitGdbSchema, which creates coded value domains, then datasets,
 * then relationship classes, then attribute indexes, in that order. InitDatasets builds one
 * EsriDatasetDef per output dataset name and keeps it in _datasetsDefs, which GetEsriDatasetDef,
 * VerifyIndexes and CheckAttributesGdb read, so these need Open to have run first. The remaining
 * public methods query or change the opened workspace: FTS field recalculation, deleting empty
 * datasets, value lookups and adding missing attributes.
 */
using RALRARIX.DotNet2Esri.Helpers;
using RALRARIX.DotNet2Esri.Interfaces;
using RALRARIX.VFR.GdbFeature;
using RALRARIX.VFR.GdbFeature.Attributes;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Geodatabase;
using NLog;
using System;
using System.Collections.Generic;
using System.Linq;

namespace RALRARIX.DotNet2Esri.Workspace
{
    /// <summary>
    /// Trida reprezntujici cilovou ESRI GDB
    /// </summary>
    public class EsriWorkspace
    {

        /// <summary>
        /// One static logger, created in this class and shared by the archive and backup
        /// subclasses.
        /// </summary>
        protected static Logger _logger = LogManager.GetCurrentClassLogger();

        protected List<IGdbFeaturesContainer> _featureTypesContainers;
        protected List<IGdbDomainsContainer> _domainsContainer;
        protected IGeometryConverter _geometryConverter;
        protected string _workspacePath;
        /// <summary>
        /// Dataset definition. KEY - dataset name. Is used for writing into gdb.
        /// </summary>
        protected Dictionary<string, EsriDatasetDef> _datasetsDefs { get; set; }

        /// <summary>
        /// Nothing is opened or checked here; Workspace stays null until Open is called.
        /// </summary>
        public EsriWorkspace(string workspacePath,
            List<IGdbFeaturesContainer> featureTypesContainers,
            List<IGdbDomainsContainer> domainsContainer,
            IGeometryConverter geomConverter)
        {
            this._featureTypesContainers = featureTypesContainers;
            this._domainsContainer = domainsContainer;
            this._geometryConverter = geomConverter;
            this._workspacePath = workspacePath;
        }

        public IWorkspace Workspace { get; set; }

        /// <summary>
        /// /Create workspace from file and call InitGdbSchema method
        /// </summary>
        public virtual void Open()
        {
            // Opens an existing workspace from its file path, unlike the backup subclass, which
            // creates a new one.
            this.Workspace = EsriWorkspaceHelper.GetWorkspaceFromFile(this._workspacePath);
            if (this.Workspace == null)
                throw new Exception(string.Format("Nepodarilo se otevrit cilovy workspace {0}", this._workspacePath));

            this.InitGdbSchema();
        }

        /// <summary>
        /// Create feature classes, domains and table schema in workspace
        /// </summary>
        protected virtual void InitGdbSchema()
        {
            _logger.Info("Inicializuji schema cilove geodatabaze {0}...", this.Workspace.PathName);
            // Domains come before datasets, presumably so that fields built by CreateFeatureClass
            // or CreateTable can refer to them; relationship classes and indexes need the datasets
            // to exist, so those steps follow.
            this.InitDomains();
            this.InitDatasets();
            this.InitRelationshipClasses();
            this.VerifyIndexes();
            _logger.Info("Inicializace schematu hotova.");
        }

        /// <summary>
        /// Initialize feature classes or tables
        /// </summary>
        protected virtual void InitDatasets()
        {
            _logger.Info("Inicializuji datasety...");
            // The dictionary is rebuilt on every call, so definitions from an earlier Open are
            // dropped.
            this._datasetsDefs = new Dictionary<string, EsriDatasetDef>();

            if (this._featureTypesContainers == null)
            {
                _logger.Error("Nelze inicializovat datasety, neni k dispozici informace o typech prvku.");
                // With no containers, the dictionary stays empty rather than null, so later
                // readers of _datasetsDefs find no definitions.
                return;
            }

            //projdu vsechny containery typu prvku
            foreach (IGdbFeaturesContainer container in this._featureTypesContainers)
            {
                //projdu vsechny typy prvku v containeru
                foreach (Type featureType in container.FeatureTypes)
                {
                    // Uses the overridable GetOutDatasetNames, so a subclass can change which
                    // output datasets a feature type gets.
                    foreach (string outTableName in this.GetOutDatasetNames(featureType))
                    {
                        EsriDatasetDef esriDatasetDef = new EsriDatasetDef(outTableName, featureType, this._geometryConverter);

                        // Dictionary.Add throws on a duplicate key, so two feature types that give
                        // the same output dataset name end initialization with an exception.
                        this._datasetsDefs.Add(outTableName, esriDatasetDef);

                        //Vytvoreni tridy, pokud se podarilo ziskat geometricky typ tridy
                        this.CreateDataset(esriDatasetDef);

                    }
                }
            }
        }

        /// <summary>
        /// Returns names of output datasets for feature type
        /// </summary>
        protected virtual List<string> GetOutDatasetNames(Type featureType)
        {
            return GdbFeatureHelper.GetOutDatasetNames(featureType);
        }

        /// <summary>
        /// Check out domain table and insert COdedValueDOmains into workspace
        /// </summary>
        protected virtual void InitDomains()
        {
            _logger.Info("Inicializuji domeny...");
            if (_domainsContainer == null)
            {
                _logger.Warn("Kontejner domen je NULL.");
                return;
            }

            foreach (IGdbDomainsContainer container in this._domainsContainer)
            {
                foreach (GdbCodedValDomain cvDomain in container.CodedValueDomains)
                {
                    // Each domain from each container is handed to
                    // EsriWorkspaceHelper.AddCodedValueDomain in container order.
                    EsriWorkspaceHelper.AddCodedValueDomain(this.Workspace, cvDomain);
                }
            }
        }

        protected virtual void CreateDataset(EsriDatasetDef esriDatasetDef)
        {
            //Trida s touto definici uz je v GDB zalozena
            if (EsriWorkspaceHelper.GetDatasetByName(this.Workspace, esriDatasetDef.DatasetName, esriDatasetType.esriDTAny) != null)
                return;

            //vytvoreni tridy na zaklade geometrickeho typu
            if (esriDatasetDef.EsriDatasetType == esriDatasetType.esriDTFeatureClass)
            {
                _logger.Info("Vytvarim dataset {0} v cilove geodatabazi...", esriDatasetDef.DatasetName);
                EsriWorkspaceHelper.CreateFeatureClass(this.Workspace, esriDatasetDef);
            }
            else if (esriDatasetDef.EsriDatasetType == esriDatasetType.esriDTTable)
            {
                _logger.Info("Vytvarim dataset {0} v cilove geodatabazi...", esriDatasetDef.DatasetName);
                EsriWorkspaceHelper.CreateTable(this.Workspace, esriDatasetDef);
            }
        }

        /// <summary>
        /// Vytvari relacni tridy
        /// </summary>
        protected virtual void InitRelationshipClasses()
        {
            _logger.Info("Inicializuji relacni tridy...");
            // The running ArcObjects licence is queried; with a Basic licence no relationship
            // classes are created at all.
            IAoInitialize aoInit = new AoInitializeClass();
            if (aoInit.InitializedProduct() == esriLicenseProductCode.esriLicenseProductCodeBasic)
            {
                _logger.Warn("Nelze inicializovat relacni tridy, je dostupna pouze licence ArcGIS Desktop Basic.");
                return;
            }

            if (this._featureTypesContainers == null)
            {
                _logger.Warn("Nelze inicializovat relacni tridy, kontejner typu prvku je prazdny.");
                return;
            }

            //projdu vsechny containery typu prvku
            foreach (IGdbFeaturesContainer container in this._featureTypesContainers)
            {
                // Only feature types listed as keys in the container's FeatureRelations get
                // relationship classes; a container must give a non-null FeatureRelations even
                // when it is empty.
                foreach (Type featureType in container.FeatureTypes)
                {
                    //Pro typy, ktere odkazuji na jine typy
                    if (container.FeatureRelations.ContainsKey(featureType))
                    {
                        List<Type> referenceTypes = container.FeatureRelations[featureType]; //Typy prvku odkazovane
                        // These names come from GdbFeatureHelper directly, not the overridable
                        // GetOutDatasetNames, so an override does not change which datasets are
                        // related.
                        IList<string> outDatasetNames = GdbFeatureHelper.GetOutDatasetNames(featureType); //vystupni tabulky zdrojoveho
                        foreach (Type reference in referenceTypes) //Projdu odkazovane typy
                        {
                            //a vystupni tabulky odkazovaneho
                            foreach (string primaryOutputTableName in GdbFeatureHelper.GetOutDatasetNames(reference))
                            {
                                //projdu vystupni datasety dotycneho typu
                                foreach (string foreignOutputName in outDatasetNames)
                                {
                                    //v cilove GDB zjistim dataset pro nazev na zaklade typu
                                    IDataset primaryOutDataset = EsriWorkspaceHelper.GetDatasetByName(this.Workspace, primaryOutputTableName, ESRI.ArcGIS.Geodatabase.esriDatasetType.esriDTAny);
                                    // Either lookup can give null when the dataset does not exist;
                                    // the result is passed on to CreateRelationshipClass as it is.
                                    IDataset foreigOutDataset = EsriWorkspaceHelper.GetDatasetByName(this.Workspace, foreignOutputName, ESRI.ArcGIS.Geodatabase.esriDatasetType.esriDTAny);

                                    //vytvarim M:N relace typu 1toN, prekvapive jine relace jsou u nasich dat nepouzitelne

                                    EsriWorkspaceHelper.CreateRelationshipClass(this.Workspace, primaryOutDataset, foreigOutDataset, "",
                                        GdbFeatureHelper.GetPrimaryKeyFieldName(reference),
                                        GdbFeatureHelper.GetForeignKeyFieldName(featureType, reference),
                                        esriRelCardinality.esriRelCardinalityOneToMany
                                        );

                                }
                            }

                        }
                        //Pokud je vstupni tabulka rozdelena do vice tabulek na zaklade typu vytvarim relace i mezi timi tabulkami
                        if (outDatasetNames.Count > 1)
                        {
                            // Maps each output table to at most one partner table, since a
                            // dictionary key can hold only one value.
                            Dictionary<string, string> relations = new Dictionary<string, string>();

                            foreach (string primaryOutputTableName in outDatasetNames)
                            {
                                foreach (string foreignOutputName in outDatasetNames)
                                {
                                    //vytvarim relace jednou
                                    if ((foreignOutputName != primaryOutputTableName
                                        && !relations.ContainsKey(primaryOutputTableName)
                                        && !relations.ContainsValue(primaryOutputTableName))
                                        || (foreignOutputName != primaryOutputTableName
                                                && relations.ContainsKey(primaryOutputTableName)
                                                && relations[primaryOutputTableName] != foreignOutputName)
                                        || (foreignOutputName != primaryOutputTableName
                                                && relations.ContainsKey(foreignOutputName)
                                                && relations[foreignOutputName] != primaryOutputTableName)
                                        )
                                        relations[primaryOutputTableName] = foreignOutputName;
                                }
                            }

                            foreach (KeyValuePair<string, string> pair in relations)
                            {
                                // The split tables are joined one-to-one on the same field, the
                                // feature type's primary key, used as both origin and destination
                                // key.
                                string fieldId = GdbFeatureHelper.GetPrimaryKeyFieldName(featureType);
                                IDataset primaryOutDataset = EsriWorkspaceHelper.GetDatasetByName(this.Workspace, pair.Key, ESRI.ArcGIS.Geodatabase.esriDatasetType.esriDTAny);
                                IDataset foreigOutDataset = EsriWorkspaceHelper.GetDatasetByName(this.Workspace, pair.Value, ESRI.ArcGIS.Geodatabase.esriDatasetType.esriDTAny);
                                EsriWorkspaceHelper.CreateRelationshipClass(this.Workspace, primaryOutDataset, foreigOutDataset, "", fieldId, fieldId, esriRelCardinality.esriRelCardinalityOneToOne);
                            }
                        }

                    }
                }
            }


        }

        /// <summary>
        /// Project all tables in workspace, tries to add primary and foreign key
        /// </summary>
        protected virtual void VerifyIndexes()
        {
            _logger.Info("Provadim kontrolu atributovych indexu...");
            // Runs over the definitions from InitDatasets and looks each dataset up by the
            // definition's current DatasetName.
            foreach (EsriDatasetDef esriDatasetDef in this._datasetsDefs.Values)
            {
                try
                {


                    IDataset dataset = EsriWorkspaceHelper.GetDatasetByName(this.Workspace, esriDatasetDef.DatasetName, ESRI.ArcGIS.Geodatabase.esriDatasetType.esriDTAny);

                    List<string> indexFieldNames = new List<string>();
                    // The primary key comes first, then each foreign key, all mapped to the names
                    // the fields have in this dataset.
                    indexFieldNames.Add(EsriWorkspaceHelper.GetDbFieldName(dataset, esriDatasetDef.PrimaryKeyFieldName));
                    indexFieldNames.AddRange(esriDatasetDef.ForeignKeyFieldNames.Select(fk => EsriWorkspaceHelper.GetDbFieldName(dataset, fk)).ToList());

                    if (indexFieldNames.Count == 0)
                        continue;

                    ITable table = dataset as ITable;
                    IIndexes indexes = table.Indexes;

                    foreach (string field in indexFieldNames)
                    {
                        // Key fields that are not declared or not found map to null or empty and
                        // are skipped.
                        if (string.IsNullOrEmpty(field))
                            continue;

                        //get exist indexes
                        IEnumIndex enumIndex = indexes.FindIndexesByFieldName(field);
                        // Any existing index that includes the field counts as present, so no
                        // second index is added.
                        IIndex existIndex = enumIndex.Next();

                        if (existIndex != null)
                            continue;

                        int ifield = table.Fields.FindField(field);
                        IField idxField = table.Fields.get_Field(ifield);

                        IFields flds = new FieldsClass();
                        IFieldsEdit idxFieldsEdit = (IFieldsEdit)flds;
                        // The index holds exactly one field: a new one-field collection is sized
                        // first and then filled.
                        idxFieldsEdit.FieldCount_2 = 1;
                        idxFieldsEdit.set_Field(0, idxField);

                        IIndex ind = new IndexClass();
                        IIndexEdit indEdit = (IIndexEdit)ind;
                        indEdit.Fields = flds; //as required by IEIndexEDit interface

                        indEdit.IsAscending = false;
                        indEdit.IsUnique = false; //not unique
                        // Names the index from the object class ID and field name, for example
                        // class ID 12 and field "ID" give "I12_ID".
                        string indexName = "I" + (dataset as IObjectClass).ObjectClassID.ToString() + "_" + idxField.Name;
                        indEdit.Name = indexName;

                        ISchemaLock schemaLock = (ISchemaLock)table;
                        try
                        {
                            // An exclusive schema lock is needed to add an index; it fails while
                            // other users hold the dataset, and then only this field's index is
                            // skipped.
                            schemaLock.ChangeSchemaLock(esriSchemaLock.esriExclusiveSchemaLock);
                            _logger.Info("Vytvarim index {0} nad polem {1} v tabulce {2}...", indexName, idxField.Name, esriDatasetDef.DatasetName);
                            table.AddIndex(ind);
                        }
                        catch (Exception)
                        {
                            _logger.Warn("Nepodarilo se nastavit zamek, nelze vytvorit index {0} u datasetu {1}.", idxField.Name, dataset.BrowseName);
                        }
                        finally
                        {
                            // The lock is set back to shared in every case, including when the
                            // exclusive lock could not be taken.
                            schemaLock.ChangeSchemaLock(esriSchemaLock.esriSharedSchemaLock);
                        }
                    }
                }
                catch (Exception e)
                {
                    // An error in one dataset, such as a missing dataset or a field not found,
                    // skips only the rest of that dataset's fields.
                    _logger.Warn("Pri kontrole indexu u datasetu {0} doslo k chybe, preskakuji...Chyba: {1}", esriDatasetDef.DatasetName, e.ToString());
                }
            }
        }


        /// <summary>
        /// Returns dataset defintion by dataset name
        /// </summary>
        /// <param name="datasetName">Dataset name</param>
        /// <returns></returns>
        public EsriDatasetDef GetEsriDatasetDef(string datasetName)
        {
            EsriDatasetDef dsDef = null;
            // Throws for names not in the dictionary, including renamed archive or backup names,
            // since the keys hold the names used before renaming.
            if (!this._datasetsDefs.TryGetValue(datasetName, out dsDef))
            {
                throw new Exception(string.Format("Nepodarilo se nalezt definici datasetu {0}.", datasetName));
            }

            return dsDef;
        }

        /// <summary>
        /// Returns IDataset by input dataset name
        /// </summary>
        /// <param name="datasetName">Db dataset name</param>
        /// <returns>IDataset</returns>
        public IDataset GetDataset(string datasetName)
        {
            return EsriWorkspaceHelper.GetDatasetByName(this.Workspace, datasetName, esriDatasetType.esriDTAny);
        }

        public void CalcFtsFields(List<IFtsFieldCalcDef> ftsFieldDefs, Dictionary<string, List<long>> insertUpdateMetadata, bool isUpdate)
        {
            // The calculator is bound to this workspace and made even when the list is null, in
            // which case nothing is calculated.
            FtsFields.FtsFieldsCalculator calc = new FtsFields.FtsFieldsCalculator(this.Workspace);

            if (ftsFieldDefs != null)
            {
                foreach (IFtsFieldCalcDef ftsFieldDef in ftsFieldDefs)
                {
                    // The same isUpdate flag and metadata dictionary go to every definition, one
                    // after another, in list order.
                    calc.Calculate(ftsFieldDef, isUpdate, insertUpdateMetadata);
                }
            }
        }

        public void DeleteEmptyDatasets()
        {
            IEnumDataset datasets = this.Workspace.get_Datasets(esriDatasetType.esriDTAny);
            IDataset dataset = null;

            // Walks every dataset in the workspace, not only those with definitions here.
            while ((dataset = datasets.Next()) != null)
            {
                if (dataset.Type == esriDatasetType.esriDTFeatureClass)
                {
                    // A feature class is deleted only when a count with no filter finds zero
                    // features and ESRI reports it can be deleted; datasets of other types are
                    // never touched.
                    if ((dataset as IFeatureClass).FeatureCount(null) == 0 && dataset.CanDelete())
                    {
                        dataset.Delete();
                    }
                }
                else if (dataset.Type == esriDatasetType.esriDTTable)
                {
                    if ((dataset as ITable).RowCount(null) == 0 && dataset.CanDelete())
                    {
                        dataset.Delete();
                    }
                }
            }
        }

        public object GetLastValue(string datasetName, string fieldName, string whereClause)
        {
            IDataset dataset = this.GetDataset(datasetName);
            if (dataset == null)
            {
                _logger.Warn("Nepodarilo se nalezt dataset {0}, nelze zjistit posledni hodnotu pole {1}.", datasetName, fieldName);
                // A missing dataset gives null, which callers cannot tell apart from a null last
                // value.
                return null;
            }

            return EsriWorkspaceHelper.GetLastValue(dataset, fieldName, whereClause);
        }

        public bool CheckIfValueExists(string datasetName, string fieldName, string fieldValue)
        {
            IDataset dataset = this.GetDataset(datasetName);

            if (dataset == null)
            {
                _logger.Warn("Nepodarilo se nalezt dataset {0}, nelze zjistit jestli hodnota {1} pole {2} existuje.", datasetName, fieldValue, fieldName);
                // A missing dataset is reported as the value not existing.
                return false;
            }

            return EsriWorkspaceHelper.CheckIfValueExists(dataset, fieldName, fieldValue);
        }

        public bool CheckIfDatasetEmpty(string datasetName)
        {
            IDataset dataset = this.GetDataset(datasetName);

            if (dataset == null)
            {
                _logger.Warn("Nepodarilo se nalezt dataset {0}, nelze overit, zda je prazdny.", datasetName);
                // A missing dataset counts as empty.
                return true;
            }

            return EsriWorkspaceHelper.CheckIfDatasetEmpty(dataset);
        }

        public List<IFtsFieldCalcDef> GetFtsFieldDefsToCalc(List<IFtsFieldCalcDef> ftsFieldDefs)
        {
            _logger.Trace("Zjistuji, zda je potreba prepocitat FTS pole...");
            // Null input gives an empty list with no message logged.
            List<IFtsFieldCalcDef> ftsFieldDefsToCalc = new List<IFtsFieldCalcDef>();

            try
            {
                if (ftsFieldDefs != null)
                {
                    foreach (IFtsFieldCalcDef ftsFieldDef in ftsFieldDefs)
                    {
                        IDataset dataset = EsriWorkspaceHelper.GetDatasetByName(this.Workspace, ftsFieldDef.FtsDatasetName, esriDatasetType.esriDTAny);
                        string dbFtsFieldName = EsriWorkspaceHelper.GetDbFieldName(dataset, ftsFieldDef.FtsFieldName);
                        ITable table = dataset as ITable;

                        IQueryFilter qFilter = new QueryFilterClass();
                        // A definition is kept only when at least one row already has a value in
                        // its FTS field, that is when the field was calculated before.
                        qFilter.WhereClause = string.Format("{0} IS NOT NULL", dbFtsFieldName);

                        if (table.RowCount(qFilter) > 0)
                            ftsFieldDefsToCalc.Add(ftsFieldDef);
                    }

                    if (ftsFieldDefsToCalc.Count == 0)
                        _logger.Info("Nebyla nalezena zadna FTS pole k aktualizaci.");
                }
            }
            catch (Exception e)
            {
                _logger.Warn("Pri zjistovani, zda jsou v cili vypoctena FTS pole, doslo k chybe, aktualizace FTS poli bude vynechana. Chyba: {0}", e.ToString());
                // Any error empties the whole result, so no FTS field is recalculated rather than
                // only some.
                ftsFieldDefsToCalc.Clear();
            }

            return ftsFieldDefsToCalc;
        }

        public void CheckAttributesGdb()
        {
            _logger.Info("Provádím kontrolu atributu cílové geodatabáze...");

            try
            {
                // Checks only datasets that have definitions, looked up by each definition's
                // current DatasetName.
                foreach (EsriDatasetDef dsDef in this._datasetsDefs.Values)
                {
                    IDataset dataset = this.GetDataset(dsDef.DatasetName);
                    if (dataset == null)
                    {
                        _logger.Warn("V cílové geodatabázi nebyl nalezen dataset {0}, validace atributů tohoto datasetu bude přeskočena.", dsDef.DatasetName);
                        continue;
                    }
                    if (dataset.Type == esriDatasetType.esriDTFeatureClass ||
                        dataset.Type == esriDatasetType.esriDTTable)
                    {
                        IList<FieldInfoAttribute> fieldsAttr = dsDef.FieldsAttribs;
                        IObjectClass objClass = dataset.FullName.Open() as IObjectClass;
                        IFields fields = objClass.Fields;

                        foreach (FieldInfoAttribute fieldAttr in fieldsAttr)
                        {
                            // Geometry fields are left out, as the shape field is made with the
                            // feature class and is not added later.
                            if (fieldAttr.FieldType == "Geometry")
                                continue;

                            int field = fields.FindField(EsriWorkspaceHelper.GetDbFieldName(dataset, fieldAttr.Name));

                            // FindField returns -1 for a missing field; only then is a field built
                            // from its declaration, with workspace domains available, and an add
                            // attempted.
                            if (field == -1)
                            {
                                _logger.Warn("V cílové geodatabázi nebyl u datasetu {0} nalezen atribut {1}.", dataset.BrowseName, fieldAttr.Name);
                                IWorkspaceDomains workspaceDomains = (IWorkspaceDomains)this.Workspace;
                                IField dsField = EsriWorkspaceHelper.CreateField(fieldAttr, workspaceDomains);
                                EsriWorkspaceHelper.TryAddField(objClass, dsField);
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // The catch is outside the loop, so one failure ends the check for all remaining
                // datasets.
                _logger.Warn("Při kontrole atributu v cilove GDB doslo k chybe, kontrola bude preskocena. Chyba: {0}", e.ToString());
            }
        }

    }
}
