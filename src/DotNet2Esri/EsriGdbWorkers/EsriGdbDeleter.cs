/*
 * Deletes rows, listed by primary key value under each dataset name, from an Esri geodatabase
 * workspace. DeleteGdbFeatures walks the map one dataset at a time. When asked, it first removes
 * the non-M:N relationship classes in which the dataset is the origin, and it recreates them in a
 * finally block after DeleteRows, whether or not the delete succeeded. DeleteRows splits the ids
 * into batches of 1000 and counts the matching rows in each batch. It can copy them to a backup
 * workspace and to an archive dataset before deleting them. DeleteGdbFeatures stores the backup
 * and archive workspaces in fields that DeleteRows reads, so calls on one instance must not
 * overlap.
 */
using RALRARIX.DotNet2Esri.Helpers;
using RALRARIX.DotNet2Esri.Interfaces;
using RALRARIX.DotNet2Esri.Workspace;
using ESRI.ArcGIS.ADF;
using ESRI.ArcGIS.Geodatabase;
using NLog;
using System;
using System.Collections.Generic;
using System.Linq;

namespace RALRARIX.DotNet2Esri.EsriGdbWorkers
{
    /// <summary>
    /// Trida zajistujici delete prvku z Esri gdb
    /// </summary>
    class EsriGdbDeleter : IEsriGdbDeleter
    {
        /// <summary>
        /// Main workspace: rows are deleted from it, relationship classes are recreated in it, and
        /// archive datasets are opened from it as well.
        /// </summary>
        private EsriWorkspace _esriWorkspace;
        /// <summary>
        /// Set on every DeleteGdbFeatures call that gets past the empty check; null turns backup
        /// off in DeleteRows.
        /// </summary>
        private EsriWorkspace _backupWorkspace;
        /// <summary>
        /// Null when no archive workspace is passed or when it is not an EsriArchiveWorkspace; in
        /// both cases archiving is skipped.
        /// </summary>
        private EsriArchiveWorkspace _archiveWorkspace;

        private static Logger _logger = LogManager.GetCurrentClassLogger();

        public EsriGdbDeleter(EsriWorkspace esriWorkspace)
        {
            _esriWorkspace = esriWorkspace;
        }

        /// <summary>
        /// Provede delete zaznamu z Esri gdb.
        /// </summary>
        /// <param name="deleteMetadata">Identifikatory mazanych prvku podle nazvu datasetu.</param>
        public void DeleteGdbFeatures(Dictionary<string, List<long>> deleteMetadata, EsriWorkspace backupWorkspace, EsriWorkspace archiveWorkspace, bool disableRelClasses)
        {
            // All returns true for an empty map as well, so an empty map or all-empty lists return
            // at once and leave the backup and archive fields as the previous call set them.
            if (deleteMetadata.Values.All(val => val.Count == 0))
            {
                return; 
            }

            _backupWorkspace = backupWorkspace;
            _archiveWorkspace = archiveWorkspace as EsriArchiveWorkspace;

            /* V mape delete metadat jsou klice nazvy datasetu v gdb zapsanych
             * velkymi pismeny bez prislusne databazove predpony.
            */
            foreach (string datasetName in deleteMetadata.Keys)
            {
                // Skipping empty lists here also avoids dropping and recreating relationship
                // classes for a dataset that has nothing to delete.
                if (deleteMetadata[datasetName].Count == 0)
                {
                    continue;
                }

                IDataset dataset = _esriWorkspace.GetDataset(datasetName);
                string primaryKeyFieldName = _esriWorkspace.GetEsriDatasetDef(datasetName).PrimaryKeyFieldName;
                // The key name comes from the dataset definition and is mapped to the actual
                // column name in the database, which the WHERE clause in DeleteRows needs.
                string dbIdFieldName = EsriWorkspaceHelper.GetDbFieldName(dataset, primaryKeyFieldName);

                // Stays null when relationship classes are not disabled; CreateRelClasses treats
                // null as nothing to restore.
                List<IRelationshipClass> deletedRelClasses = null;

                if (disableRelClasses)
                {
                    // If DeleteRelClasses throws, it has already recreated what it removed, and
                    // this variable is still null, so the finally below does not recreate them a
                    // second time.
                    deletedRelClasses = DeleteRelClasses(dataset);
                }

                try
                {
                    DeleteRows(dataset, deleteMetadata[datasetName], dbIdFieldName);
                }
                catch (Exception)
                {
                    // Rethrows the original exception after the finally has run; if recreation in
                    // the finally itself throws, that exception replaces the original one.
                    throw;
                }
                finally
                {
                    if (disableRelClasses)
                    {
                        CreateRelClasses(deletedRelClasses);
                    }
                }
            }
        }

        /// <summary>
        /// Provede docasne smazani Esri relacnich trid, u kterych je dataset v roli origin.
        /// Relacni tridy typu M:N se nemazou.
        /// </summary>
        private List<IRelationshipClass> DeleteRelClasses(IDataset dataset)
        {
            List<IRelationshipClass> deletedRelClasses = new List<IRelationshipClass>();

            // Only relationship classes in which this dataset plays the origin role are
            // enumerated.
            IEnumRelationshipClass rcEnumerator = (dataset as IObjectClass).RelationshipClasses[esriRelRole.esriRelRoleOrigin];
         
            IRelationshipClass relClass = null;

            try
            {
                while ((relClass = rcEnumerator.Next()) != null)
                {
                    _logger.Debug("Docasne odstranuji relacni tridu {0} z duvodu korektniho prubehu aktualizace...", (relClass as IDataset).Name);

                    // M:N classes are left in place and only logged, so they remain while rows are
                    // deleted.
                    if (relClass.Cardinality != esriRelCardinality.esriRelCardinalityManyToMany)
                    {
                        (relClass as IDataset).Delete();
                        // Added only after Delete has run, so the list holds exactly the classes
                        // that were removed.
                        deletedRelClasses.Add(relClass);
                    }
                    else
                    {
                        _logger.Warn("Relacni tridu {0} nelze docasne odstranit, protoze je typu M:N.", (relClass as IDataset).Name);
                    }
                }
            }
            catch (Exception)
            {
                // A failure partway through restores the classes already removed before
                // rethrowing, so the caller is not left with missing relationship classes.
                CreateRelClasses(deletedRelClasses);
                throw;
            }
            return deletedRelClasses;
        }

        /// <summary>
        /// Provede automaticke obnoveni smazanych relacnich trid.
        /// </summary>
        private void CreateRelClasses(List<IRelationshipClass> deletedRelClasses)
        {
            if (deletedRelClasses == null)
            {
                return;
            }

            foreach (IRelationshipClass relClass in deletedRelClasses)
            {
                _logger.Debug("Obnovuji relacni tridu {0}...", (relClass as IDataset).Name);

                // Rebuilds each class from its origin and destination datasets, BrowseName, origin
                // primary and foreign keys and cardinality; no other property is passed.
                EsriWorkspaceHelper.CreateRelationshipClass(_esriWorkspace.Workspace, relClass.OriginClass as IDataset, relClass.DestinationClass as IDataset, (relClass as IDataset).BrowseName, relClass.OriginPrimaryKey, relClass.OriginForeignKey, relClass.Cardinality);
            }
        }

        /// <summary>
        /// Provede smazani prvku.
        /// </summary>
        private void DeleteRows(IDataset dataset, List<long> idsToDelete, string dbIdFieldName)
        {
            List<List<long>> idsToDeleteGroups = new List<List<long>>();
            if (idsToDelete.Count == 0)
            {
                return;
            }

            _logger.Info("Provadim DELETE v {0}...", dataset.BrowseName, idsToDelete.Count);

            // Example: 2500 ids give batches starting at 0, 1000 and 2000, with sizes 1000, 1000
            // and 500. With 1000 ids or fewer, the caller's list is used as is.
            if (idsToDelete.Count <= 1000)
            {
                idsToDeleteGroups.Add(idsToDelete);
            }
            else
            {
                var groupSize = 1000;
                for (int i = 0; i < idsToDelete.Count; i += groupSize)
                {
                    idsToDeleteGroups.Add(idsToDelete.Skip(i).Take(groupSize).ToList());
                }
            }

            int countDeleted = 0;
            foreach (List<long> idsToDeleteGroup in idsToDeleteGroups)
            {
                IQueryFilter queryFilter = new QueryFilter();
                // Example: ids 5, 7 and 9 with key column ID give "ID IN (5,7,9)"; the same filter
                // drives the count, the backup, the archive copy and the delete.
                queryFilter.WhereClause = String.Format("{0} IN ({1})", dbIdFieldName, String.Join(",", idsToDeleteGroup.Select(id => id.ToString()).ToArray()));

                ITable table = dataset as ITable;

                int countDeletedInCurrentGroup = GetCountForDelete(table, queryFilter);

                countDeleted += countDeletedInCurrentGroup;

                // A batch with no matching rows is skipped entirely: nothing is backed up,
                // archived or deleted.
                if (countDeletedInCurrentGroup != 0)
                {
                    if (_backupWorkspace != null)
                    {
                        _logger.Info("Provadim zalohu prvku, ktere maji byt smazany...");
                        try
                        {
                            IDataset backupDataset = _backupWorkspace.GetDataset(EsriWorkspaceHelper.GetBackupDatasetName(EsriWorkspaceHelper.GetDbShortName(dataset.Name, 1), "Delete"));
                            EsriWorkspaceHelper.CopyFeatures(dataset, queryFilter, backupDataset);
                        }
                        catch (Exception ex)
                        {
                            // A failed backup is only logged and the batch is still deleted, with
                            // no backup.
                            _logger.Warn("Pri zaloze prvku doslo k chybe, zaloha bude vynechana. Chyba: {0}", ex.ToString());
                        }
                    }

                    // Archiving applies only to datasets whose short name is listed in
                    // ArchiveDatasets. A copy failure here is not caught, so the batch is not
                    // deleted, while earlier batches stay deleted.
                    if (_archiveWorkspace != null && _archiveWorkspace.ArchiveDatasets != null
                        && _archiveWorkspace.ArchiveDatasets.Contains(EsriWorkspaceHelper.GetDbShortName(dataset.Name, 1)))
                    {
                        _logger.Info("Provadim archivaci prvku, ktere maji byt smazany...");
                        IDataset archiveDataset = _esriWorkspace.GetDataset(EsriWorkspaceHelper.GetArchiveDatasetName(EsriWorkspaceHelper.GetDbShortName(dataset.Name, 1)));
                        EsriWorkspaceHelper.CopyFeatures(dataset, queryFilter, archiveDataset);
                    }

                    // Deletes the rows matched by the same filter that was used for the count and
                    // the copies.
                    table.DeleteSearchedRows(queryFilter);
                }
            }

            _logger.Info("V {0} bylo smazano {1} zaznamu.", dataset.BrowseName, countDeleted);
        }

        /// <summary>
        /// Counts matching rows by walking a recycling cursor; the ComReleaser releases the cursor
        /// when the using block ends.
        /// </summary>
        private int GetCountForDelete(ITable table, IQueryFilter queryFilter)
        {
            int result = 0;
            using (ComReleaser comReleaser = new ComReleaser())
            {
                ICursor cursor = table.Search(queryFilter, true);
                comReleaser.ManageLifetime(cursor);

                IRow prvek = null;
                comReleaser.ManageLifetime(prvek);

                while ((prvek = cursor.NextRow()) != null)
                {
                    result++;
                }
            }

            return result;
        }
    }
}
