/*
 * Recomputes the FTS field of one dataset from attributes gathered through joins with related
 * tables, as described by an IFtsFieldCalcDef. Calculate chooses the FTS ids to process. On
 * update, GetFtsIdsToUpdate maps changed ids of joined tables back to FTS ids through inner joins;
 * on insert, it takes the ids listed for the FTS dataset itself. Calculate splits the ids into
 * batches of 1000, builds a left-join query with CreateJoinQueryDef for each join group and batch,
 * and merges the rows into one attribute map per FTS id with LoadFieldValsForCalc.
 * CalculateFtsValues then writes the computed values, in one transaction per batch. Fields set at
 * the start of Calculate are read by every helper, so calls must not overlap.
 */
using RALRARIX.DotNet2Esri.Helpers;
using RALRARIX.DotNet2Esri.Interfaces;
using RALRARIX.VFR.GdbFeature;
using ESRI.ArcGIS.ADF;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using NLog;
using System;
using System.Collections.Generic;
using System.Linq;

namespace RALRARIX.DotNet2Esri.FtsFields
{
    public class FtsFieldsCalculator
    {
        /// <summary>
        /// Set by Calculate; read by every helper for join groups, feature type and field names.
        /// </summary>
        private IFtsFieldCalcDef _ftsFieldCalcDef;
        private IWorkspace _workspace;
        private string _ftsDatasetName;
        /// <summary>
        /// Key column qualified by the FTS dataset name, used in join queries where column names
        /// must carry the table name.
        /// </summary>
        private string _ftsIdFieldNameTablePrefix;
        /// <summary>
        /// Unqualified key column, used on the single-table update cursor in CalculateFtsValues.
        /// </summary>
        private string _ftsIdFieldName;

        private static Logger _logger = LogManager.GetCurrentClassLogger();

        public FtsFieldsCalculator(IWorkspace workspace)
        {
            _workspace = workspace;
        }

        public void Calculate(IFtsFieldCalcDef ftsFieldCalcDef, bool isUpdate, Dictionary<string, List<long>> insertUpdateMetadata)
        {
            // A null map skips the early return. An empty map, or one whose lists are all empty,
            // returns before any work.
            if (insertUpdateMetadata != null)
            {
                if (insertUpdateMetadata.Values.All(val => val.Count == 0))
                {
                    return;
                }
            }

            // Any exception in the calculation is logged as a warning and swallowed, so the caller
            // sees no failure; batches already committed by CalculateFtsValues stay written.
            try
            {
                _ftsFieldCalcDef = ftsFieldCalcDef;

                IDataset ftsDataset = EsriWorkspaceHelper.GetDatasetByName(_workspace, _ftsFieldCalcDef.FtsDatasetName, esriDatasetType.esriDTAny);
                ITable ftsTable = ftsDataset as ITable;
                string dbFtsFieldName = EsriWorkspaceHelper.GetDbFieldName(ftsDataset, _ftsFieldCalcDef.FtsFieldName);

                // FindField returns -1 for a missing column, and the calculation stops here before
                // any query runs.
                if (ftsTable.FindField(dbFtsFieldName) == -1)
                {
                    throw new Exception(String.Format("FTS pole {0} se nepodarilo v datasetu {1} nalezt, nelze provest vypocet.", dbFtsFieldName, ftsDataset.Name));
                }

                _ftsDatasetName = ftsDataset.Name;
                // Example: a dataset named A with key column K gives "A.K".
                _ftsIdFieldNameTablePrefix = String.Format("{0}.{1}", _ftsDatasetName, GdbFeatureHelper.GetPrimaryKeyFieldName(_ftsFieldCalcDef.FtsFeatureType));
                _ftsIdFieldName = GdbFeatureHelper.GetPrimaryKeyFieldName(_ftsFieldCalcDef.FtsFeatureType);

                _logger.Info("Probiha vypocet fulltextoveho pole {0}...", _ftsFieldCalcDef.FtsFieldName);
                List<long> idsToCalc = null;

                if (isUpdate)
                {
                    // Only datasets that appear in some join definition contribute ids here; when
                    // none match, the method returns with no writes.
                    idsToCalc = GetFtsIdsToUpdate(insertUpdateMetadata);

                    if (idsToCalc.Count == 0)
                    {
                        return;
                    }

                    _logger.Trace("FTS pole je nutne prepocitat u {0} prvku.", idsToCalc.Count);
                }
                else
                {
                    /* Pokud jsou pres data insertovany nove prvky, je nutne spojovat jen s temito prvky, 
                     * protoze se jedna pouze o DOPLNENI chybejicich atributu */
                    idsToCalc = insertUpdateMetadata[EsriWorkspaceHelper.GetDbShortName(ftsDataset.Name, 1)];
                }

                List<List<long>> ftsIdsGroups = new List<List<long>>();

                /* Pokud je pocet Ids v cache mapy vyrazne vetsi nez muze vypocet festnovat
                 * je nutne provest join ve skupinach po n*/
                if (idsToCalc.Count <= 1000)
                {
                    ftsIdsGroups.Add(idsToCalc);
                }
                else
                {
                    var groupSize = 1000;
                    for (int i = 0; i < idsToCalc.Count; i += groupSize)
                    {
                        ftsIdsGroups.Add(idsToCalc.Skip(i).Take(groupSize).ToList());
                    }
                }
                Dictionary<long, Dictionary<string, string>> fieldValsForCalc = new Dictionary<long, Dictionary<string, string>>();

                // Every join group runs once per batch, and all of them merge into the same map,
                // so one FTS id can gather attributes from several groups.
                foreach (List<FtsTablesJoinDef> joinGroup in _ftsFieldCalcDef.JoinGroups)
                {
                    foreach (List<long> ftsIdsGroup in ftsIdsGroups)
                    {
                        string whereClause = String.Empty;
                        // An empty batch leaves the WHERE clause empty, so the join reads every
                        // FTS row, and CalculateFtsValues then updates every row in the same way.
                        if (ftsIdsGroup.Count > 0)
                        {
                            whereClause = String.Format("{0} IN ({1})", this._ftsIdFieldNameTablePrefix, String.Join(",", ftsIdsGroup.Select(id => id.ToString()).ToArray()));
                        }

                        // A LEFT join keeps FTS rows that have no related rows. The empty end name
                        // lets the whole group be joined. A null result means the group gave no
                        // fields to read.
                        IQueryDef joinQueryDef = CreateJoinQueryDef(joinGroup, "LEFT", whereClause, "", false);

                        if (joinQueryDef != null)
                        {
                            LoadFieldValsForCalc(joinQueryDef, ref fieldValsForCalc);
                        }
                    }
                }

                _logger.Trace("Start CalcFtsValues");

                // Each batch is written in its own transaction, so a failing batch is rolled back
                // alone and the following batches still run.
                foreach (List<long> ftsIdsGroup in ftsIdsGroups)
                {
                    CalculateFtsValues(fieldValsForCalc, ftsIdsGroup);
                }
            }
            catch (Exception ex)
            {
                _logger.Warn("Pri vypoctu FTS pole {0} doslo k chybe, vypocet bude vynechan. Chyba: {1}", _ftsFieldCalcDef.FtsFieldName, ex.ToString());
            }

            _logger.Trace("Stop CalcFtsValues");
        }

        /// <summary>
        /// Vypocita hodnotu FTS pro kazdy vstupni objekt dle definice vypoctu FTS pole
        /// </summary>
        /// <param name="fieldValsForCalc">dictionary - kdy key je FTS id a value je Dictionary obsahujici atributy pro vypocet
        /// key dictionary je nazev SLOUPCE bez prefixu tabulky</param>
        /// <param name="idsToCalc">Seznam ID prvku, u kterych chceme prepocitat hodnotu FTS</param>
        private void CalculateFtsValues(Dictionary<long, Dictionary<string, string>> fieldValsForCalc, List<long> idsToCalc)
        {
            // The transaction is taken from the workspace itself. On failure it is aborted and the
            // error is logged but not rethrown, so Calculate continues.
            ITransactions transaction = (ITransactions)_workspace;
            transaction.StartTransaction();

            try
            {
                // The dataset is opened from the feature type through the helper, not by
                // FtsDatasetName, which is only used for the existence check and the join queries.
                IDataset ftsFeatures = EsriWorkspaceHelper.GetFeatureOutDataset(_workspace, _ftsFieldCalcDef.FtsFeatureType, esriGeometryType.esriGeometryPoint);
                if (ftsFeatures == null)
                {
                    throw new Exception("Nepodarilo se otevrit dataset, v kterem se ma vypocitat hodnota pole FTS.");
                }

                ITable ftsTable = ftsFeatures as ITable;

                string queryFilter = String.Empty;
                if (idsToCalc != null && idsToCalc.Count > 0)
                {
                    queryFilter = String.Format("{0} IN ({1})", _ftsIdFieldName, String.Join(",", idsToCalc.Select(id => id.ToString()).ToArray()));
                }

                using (ComReleaser comReleaser = new ComReleaser())
                {
                    IQueryFilter queryFilterClass = new QueryFilterClass();
                    queryFilterClass.WhereClause = queryFilter;

                    string idFieldName = GdbFeatureHelper.GetPrimaryKeyFieldName(_ftsFieldCalcDef.FtsFeatureType);
                    // SubFields limits the cursor to the key and the FTS field, which is all the
                    // loop reads and writes.
                    queryFilterClass.SubFields = String.Format("{0}, {1}", idFieldName, _ftsFieldCalcDef.FtsFieldName);

                    // A recycling update cursor; each change is written back through UpdateRow on
                    // the same cursor.
                    ICursor cursor = ftsTable.Update(queryFilterClass, true);
                    comReleaser.ManageLifetime(cursor);

                    IRow currentRow = null;
                    int idIdx = cursor.FindField(idFieldName);
                    int ftsFieldIdx = cursor.FindField(_ftsFieldCalcDef.FtsFieldName);

                    while ((currentRow = cursor.NextRow()) != null)
                    {
                        long id = Convert.ToInt64(currentRow.get_Value(idIdx));
                        // Rows for which no attributes were gathered keep their current FTS value.
                        if (!fieldValsForCalc.ContainsKey(id))
                            continue;
                        // The calc definition builds the new text from the map of shortened column
                        // names to string values.
                        string newVal = _ftsFieldCalcDef.CalcFieldValue(fieldValsForCalc[id]);

                        currentRow.set_Value(ftsFieldIdx, newVal);
                        cursor.UpdateRow(currentRow);
                    }
                }

                transaction.CommitTransaction();
            }
            catch (Exception ex)
            {
                _logger.Warn("Pri vypoctu fulltextoveho pole {0} doslo k chybe, vracim data do puvodniho stavu. Chyba: {1}.", _ftsFieldCalcDef.FtsFieldName, ex.ToString());
                transaction.AbortTransaction();
            }
        }

        /// <summary>
        /// Builds a query of the form "FTS table JOIN right ON left.fk = right.pk ..." by chaining
        /// the join definitions of one group in order. It stops after the definition whose left or
        /// right table has the short name datasetJoinEnd. It returns null when fields are wanted
        /// but none were collected.
        /// </summary>
        private IQueryDef CreateJoinQueryDef(List<FtsTablesJoinDef> joinGroup, string joinType, string whereClause, string datasetJoinEnd, bool ignoreSubfields)
        {
            List<string> tables = new List<string>();
            List<string> subfields = new List<string>();

            foreach (FtsTablesJoinDef joinDef in joinGroup)
            {
                IDataset leftDataset = EsriWorkspaceHelper.GetFeatureOutDataset(_workspace, joinDef.LeftTable, esriGeometryType.esriGeometryPoint);
                IDataset rightDataset = EsriWorkspaceHelper.GetFeatureOutDataset(_workspace, joinDef.RightTable, esriGeometryType.esriGeometryPoint);

                if (leftDataset == null)
                {
                    throw new Exception(String.Format("Nepodarilo se otevrit dataset pro prvek {0}.", joinDef.LeftTable.Name));
                }

                if (rightDataset == null)
                {
                    throw new Exception(String.Format("Nepodarilo se otevrit dataset pro prvek {0}.", joinDef.RightTable.Name));
                }

                // A null LeftTableFields adds no columns but still joins; each column name is
                // qualified with the left dataset name.
                if (!ignoreSubfields && joinDef.LeftTableFields != null)
                {
                    // Leve fieldy byt mohou, ale nemusi
                    List<string> leftFields = joinDef.LeftTableFields
                        .ConvertAll<string>(f => String.Format("{0}.{1}", leftDataset.Name, f)).ToList();
                    subfields.AddRange(leftFields);
                }

                // Pokud je tabulka prazdna neprovadime ani join
                if ((rightDataset as IFeatureClass).FeatureCount(null) > 0)
                {
                    string joinFieldFK = GdbFeatureHelper.GetForeignKeyFieldName(joinDef.LeftTable, joinDef.RightTable);
                    string joinFieldPK = GdbFeatureHelper.GetPrimaryKeyFieldName(joinDef.RightTable);

                    // Example: joinType LEFT, left A, right B, foreign key A_ID, key ID give "
                    // LEFT JOIN B ON A.A_ID = B.ID". Because the chain starts from the FTS
                    // dataset, each left table must be the FTS dataset or a table joined earlier.
                    tables.Add(String.Format(" {0} JOIN {1} ON {2}.{3} = {1}.{4}", joinType, rightDataset.Name, leftDataset.Name, joinFieldFK, joinFieldPK));

                    if (!ignoreSubfields && joinDef.RightTableFields != null)
                    {
                        List<string> rightFields = joinDef.RightTableFields
                            .ConvertAll<string>(f => String.Format("{0}.{1}", rightDataset.Name, f)).ToList();
                        subfields.AddRange(rightFields);
                    }
                }

                string dbShortNameLeft = EsriWorkspaceHelper.GetDbShortName(leftDataset.Name, 1);
                string dbShortNameRight = EsriWorkspaceHelper.GetDbShortName(rightDataset.Name, 1);

                // Compared by short name. Calculate passes an empty end name, so normally every
                // definition in the group is used.
                if (datasetJoinEnd == dbShortNameLeft)
                {
                    // Join konci u zadaneho datasetu
                    break;
                }

                if (datasetJoinEnd == dbShortNameRight)
                {
                    break;
                }
            }

            IQueryDef queryDef = null;

            // With ignoreSubfields the query is built even without fields; GetFtsIdsToUpdate sets
            // its own SubFields afterwards.
            if (!ignoreSubfields && subfields.Count == 0)
            {
                return queryDef;
            }

            queryDef = ((IFeatureWorkspace)_workspace).CreateQueryDef();
            queryDef.Tables = String.Format("{0}{1}", _ftsDatasetName, String.Join("", tables.ToArray()));
            queryDef.WhereClause = whereClause;

            if (!ignoreSubfields)
            {
                // Pridat explicitne ID pole FTS tabulky, jelikoz je potreba pro napojeni vypocitanych FTS hodnot pozdeji
                queryDef.SubFields = String.Format("{0}, {1}", String.Join(",", subfields.ToArray()), _ftsIdFieldNameTablePrefix);
            }

            return queryDef;
        }

        /// <summary>
        /// Nacte pro prvky dle FTS id dictionary ve tvaru:
        /// FTS_ID = new Dictionary&lt;column_name, property_value&gt;
        /// </summary>
        /// <param name="queryDef">Dotaz vracejici atributy prvku vybranych k propocitani.</param>
        private void LoadFieldValsForCalc(IQueryDef queryDef, ref Dictionary<long, Dictionary<string, string>> fieldValsForCalc)
        {
            _logger.Trace("Start LoadFieldValues, QUERY TABLES: {0}", queryDef.Tables);

            ICursor cursor = queryDef.Evaluate();

            using (ComReleaser comReleaser = new ComReleaser())
            {
                comReleaser.ManageLifetime(cursor);

                // The id column is found by its qualified name, so the result columns are expected
                // to carry "table.column" names.
                int ftsIdIdx = cursor.FindField(_ftsIdFieldNameTablePrefix);

                Dictionary<string, int> columnNames = new Dictionary<string, int>();
                for (int i = 0; i < cursor.Fields.FieldCount; i++)
                {
                    string columnName = cursor.Fields.get_Field(i).Name;
                    // Add throws on a duplicate column name, which ends the whole calculation
                    // through Calculate's catch.
                    columnNames.Add(columnName, i);
                }

                IRow prvek = null;
                while ((prvek = cursor.NextRow()) != null)
                {
                    Dictionary<string, string> prvekCalcFields = new Dictionary<string, string>();

                    foreach (string columnName in columnNames.Keys)
                    {
                        if (columnName == _ftsIdFieldNameTablePrefix)
                        {
                            continue;
                        }

                        // DBNull turns into an empty string through ToString.
                        object val = prvek.get_Value(columnNames[columnName]);

                        // Klicem je zkraceny nazev sloupce
                        prvekCalcFields.Add(EsriWorkspaceHelper.GetDbShortName(columnName, 2), val.ToString());
                    }

                    long ftsId = Convert.ToInt64(prvek.get_Value(ftsIdIdx).ToString());

                    // The first row seen for an id sets its values, and later rows only add keys
                    // that are missing. When a join returns several rows for one FTS id, the first
                    // row's values win.
                    if (!fieldValsForCalc.Keys.Contains(ftsId))
                    {
                        fieldValsForCalc.Add(ftsId, prvekCalcFields);
                    }
                    else
                    {
                        foreach (string key in prvekCalcFields.Keys)
                        {
                            if (!fieldValsForCalc[ftsId].Keys.Contains(key))
                            {
                                fieldValsForCalc[ftsId].Add(key, prvekCalcFields[key]);
                            }
                        }
                    }
                }
            }

            _logger.Trace("Stop LoadFieldValues");
        }

        /// <summary>
        /// Pro zadane insert dictionary ziska fts_id pro prvky ktere je treba pocitat pro daneho 
        /// dataset i pro pripadne joinovane prvky.
        /// </summary>
        private List<long> GetFtsIdsToUpdate(Dictionary<string, List<long>> insertUpdateMetadata)
        {
            // Each changed dataset is looked up among the join definitions, left table before
            // right. Break leaves only the inner loop, so when several groups mention the dataset,
            // the match from the last such group is used.
            _logger.Trace("Start GetIdsToCalc");

            List<long> ftsIdsToFill = new List<long>();

            foreach (string datasetName in insertUpdateMetadata.Keys)
            {
                if (insertUpdateMetadata[datasetName].Count == 0)
                {
                    continue;
                }

                bool isJoinTable = false;
                List<FtsTablesJoinDef> joinGroupInvolved = null;
                Type joinTableType = null;

                foreach (List<FtsTablesJoinDef> joinGroup in _ftsFieldCalcDef.JoinGroups)
                {
                    foreach (FtsTablesJoinDef joinDef in joinGroup)
                    {
                        // Both datasets are opened anew for every definition and for every changed
                        // dataset name.
                        IDataset leftDataset = EsriWorkspaceHelper.GetFeatureOutDataset(_workspace, joinDef.LeftTable, esriGeometryType.esriGeometryPoint);
                        IDataset rightDataset = EsriWorkspaceHelper.GetFeatureOutDataset(_workspace, joinDef.RightTable, esriGeometryType.esriGeometryPoint);

                        string leftDatasetDbShortName = EsriWorkspaceHelper.GetDbShortName(leftDataset.Name, 1);

                        if (datasetName == leftDatasetDbShortName)
                        {
                            joinTableType = joinDef.LeftTable;
                            isJoinTable = true;
                            joinGroupInvolved = joinGroup;
                            break;
                        }

                        string rightDatasetDbShortName = EsriWorkspaceHelper.GetDbShortName(rightDataset.Name, 1);

                        if (datasetName == rightDatasetDbShortName)
                        {
                            joinTableType = joinDef.RightTable;
                            isJoinTable = true;
                            joinGroupInvolved = joinGroup;
                            break;
                        }
                    }
                }

                // Pokud se jedna o tabulku na ktere se provadi join provedeme FTS id dohledani skrz join
                if (isJoinTable)
                {
                    // Same batching of 1000 as in Calculate, applied to the changed dataset's own
                    // ids.
                    List<long> idsToCalc = insertUpdateMetadata[datasetName];
                    List<List<long>> ftsIdsGroups = new List<List<long>>();

                    /* Pokud je pocet Ids v cache mapy vyrazne vetsi nez muze vypocet festnovat
                     * je nutne provest join ve skupinach po n*/
                    if (idsToCalc.Count <= 1000)
                    {
                        ftsIdsGroups.Add(idsToCalc);
                    }
                    else
                    {
                        var groupSize = 1000;
                        for (int i = 0; i < idsToCalc.Count; i += groupSize)
                        {
                            ftsIdsGroups.Add(idsToCalc.Skip(i).Take(groupSize).ToList());
                        }
                    }

                    foreach (List<long> ftsIdsGroup in ftsIdsGroups)
                    {
                        string whereClause = String.Empty;
                        // The key column is qualified with the short dataset name taken from the
                        // map key.
                        string idField = String.Format("{0}.{1}", datasetName, GdbFeatureHelper.GetPrimaryKeyFieldName(joinTableType));
                        whereClause = String.Format("{0} IN ({1})", idField, String.Join(",", ftsIdsGroup.Select(id => id.ToString()).ToArray()));

                        // An INNER join that stops at the changed dataset returns only FTS rows
                        // linked to the changed rows. Because ignoreSubfields is true, the query
                        // is never null, and its fields are then replaced by the FTS id alone.
                        IQueryDef queryDef = CreateJoinQueryDef(joinGroupInvolved, "INNER", whereClause, datasetName, true);
                        queryDef.SubFields = _ftsIdFieldNameTablePrefix;

                        _logger.Trace("QUERY TABLES: {0}", queryDef.Tables);
                        _logger.Trace("QUERY WHERE: {0}", whereClause);

                        using (ComReleaser comReleaser = new ComReleaser())
                        {
                            ICursor currentDatasetCursor = queryDef.Evaluate();
                            comReleaser.ManageLifetime(currentDatasetCursor);

                            int ftsIdIdx = currentDatasetCursor.FindField(_ftsIdFieldNameTablePrefix);

                            IRow prvek = null;
                            while ((prvek = currentDatasetCursor.NextRow()) != null)
                            {
                                long ftsId = Convert.ToInt64(prvek.get_Value(ftsIdIdx));

                                // Duplicates are dropped and ids stay in order of first
                                // appearance; List.Contains scans the whole list each time.
                                if (!ftsIdsToFill.Contains(ftsId))
                                {
                                    ftsIdsToFill.Add(ftsId);
                                }
                            }
                        }
                    }
                }
            }

            _logger.Trace("Stop GetIdsToCalc");
            return ftsIdsToFill;
        }
    }

    /// <summary>
    /// One step of a join chain. The left and right types are passed to the helpers that open the
    /// datasets and give the key names. The field lists name the columns to read, and null means
    /// none. The right fields are read only when the right table has features.
    /// </summary>
    public class FtsTablesJoinDef
    {
        public Type LeftTable { get; set; }

        public Type RightTable { get; set; }

        public List<string> LeftTableFields { get; set; }

        public List<string> RightTableFields { get; set; }

        public FtsTablesJoinDef(Type leftTable, Type rightTable, List<string> leftTableFields, List<string> rightTableFields)
        {
            LeftTable = leftTable;
            RightTable = rightTable;
            LeftTableFields = leftTableFields;
            RightTableFields = rightTableFields;
        }
    }
}
