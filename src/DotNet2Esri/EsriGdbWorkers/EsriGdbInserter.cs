using RALRARIX.DotNet2Esri.Helpers;
using RALRARIX.DotNet2Esri.Interfaces;
using RALRARIX.DotNet2Esri.SystemFeatures;
using RALRARIX.VFR.GdbFeature;
using RALRARIX.VFR.GdbFeature.Attributes;
using ESRI.ArcGIS.ADF;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using NLog;
using System;
using System.Collections.Generic;
using System.Linq;

namespace RALRARIX.DotNet2Esri.EsriGdbWorkers
{
    /// <summary>
    /// Trida zajistujici insert prvku do Esri gdb
    /// </summary>
    public class EsriGdbInserter : IEsriGdbInserter
    {
        private IWorkspace _workspace;
        private IGeometryConverter _geometryConverter;
        private bool _isBackupWorkspace;

        private static Logger _logger = LogManager.GetCurrentClassLogger();

        public EsriGdbInserter(IWorkspace workspace, IGeometryConverter geometryConverter, bool isBackupWorkspace)
        {
            _workspace = workspace;
            _geometryConverter = geometryConverter;
            _isBackupWorkspace = isBackupWorkspace;
        }

        /// <summary>
        /// Provede insert prvku do Esri gdb.
        /// </summary>
        /// <param name="features">Vkladane prvky.</param>
        /// <param name="metadata">Identifikatory vkladanych prvku podle nazvu datasetu (u navazanych datasetu id nadrazenych prvku), null = vse.</param>
        /// <param name="isBackup">Vklada se do zaloznich datasetu "dataset_postfix".</param>
        /// <param name="insertMainFeatures">Vkladaji se hlavni prvky.</param>
        /// <param name="insertRelatedFeatures">Vkladaji se navazane prvky.</param>
        /// <param name="skipInvalidFeatures">Neplatny prvek se preskoci a zapise do skippedFeatures, jinak se vyhodi vyjimka.</param>
        /// <param name="backupPostfix">Postfix zaloznich datasetu.</param>
        /// <param name="skippedFeatures">Seznam, do ktereho se pridavaji zaznamy o preskocenych prvcich (WriteSkipLogFeature).</param>
        public void InsertGdbFeatures(List<IGdbFeature> features, Dictionary<string, List<long>> metadata, bool isBackup, bool insertMainFeatures, bool insertRelatedFeatures, bool skipInvalidFeatures, string backupPostfix, ref List<IGdbFeature> skippedFeatures)
        {
            // After the call skippedFeatures is never null, even when there is nothing to insert.
            if (skippedFeatures == null)
            {
                skippedFeatures = new List<IGdbFeature>();
            }

            if (features == null || features.Count == 0)
            {
                return;
            }

            // Grouped by runtime type because the output dataset names and field definitions come
            // from the type.
            foreach (IGrouping<Type, IGdbFeature> featuresOfType in features.GroupBy(f => f.GetType()))
            {
                Type featureType = featuresOfType.Key;
                List<IGdbFeature> typeFeatures = featuresOfType.ToList();
                List<long> ids = null;

                if (insertMainFeatures)
                {
                    foreach (string datasetName in featureType.GetOutDatasetNames())
                    {
                        if (!TryGetIds(metadata, datasetName, out ids))
                        {
                            continue;
                        }

                        // A null id list means every feature of this type. Otherwise a HashSet
                        // keeps the primary key lookup cheap.
                        HashSet<long> idSet = ids == null ? null : new HashSet<long>(ids);
                        List<IGdbFeature> rows = idSet == null ? typeFeatures : typeFeatures.Where(f => idSet.Contains(f.GetPrimaryKeyValue())).ToList();
                        InsertRows(datasetName, featureType, rows, isBackup, skipInvalidFeatures, backupPostfix, skippedFeatures);
                    }
                }

                if (insertRelatedFeatures && featureType.HasRelatedFeatures())
                {
                    foreach (string relDatasetName in featureType.GetRelatedDatasetNames())
                    {
                        if (!TryGetIds(metadata, relDatasetName, out ids))
                        {
                            continue;
                        }

                        //id v metadatech navazanych datasetu jsou id nadrazenych prvku
                        List<IGdbFeature> relatedRows = typeFeatures.GetRelatedFeaturesForDataset(ids, relDatasetName);
                        // Related features can be of several types. Each type is inserted on its
                        // own because field mapping is per type.
                        foreach (IGrouping<Type, IGdbFeature> relatedOfType in relatedRows.GroupBy(f => f.GetType()))
                        {
                            InsertRows(relDatasetName, relatedOfType.Key, relatedOfType.ToList(), isBackup, skipInvalidFeatures, backupPostfix, skippedFeatures);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Zjisti id prvku pro insert do datasetu. Vraci false, pokud se do datasetu nema vkladat nic; ids == null znamena vse.
        /// </summary>
        private bool TryGetIds(Dictionary<string, List<long>> metadata, string datasetName, out List<long> ids)
        {
            // Null metadata means insert everything. A dataset that is absent from the map or has
            // an empty list gets nothing.
            ids = null;
            if (metadata == null)
            {
                return true;
            }

            return metadata.TryGetValue(datasetName, out ids) && ids.Count > 0;
        }

        /// <summary>
        /// Vlozi prvky jednoho typu do datasetu.
        /// </summary>
        private void InsertRows(string datasetName, Type featureType, List<IGdbFeature> rows, bool isBackup, bool skipInvalidFeatures, string backupPostfix, List<IGdbFeature> skippedFeatures)
        {
            if (rows.Count == 0)
            {
                return;
            }

            // In backup mode only the target name gets the postfix. Field definitions are still
            // looked up by the original dataset name.
            string targetDatasetName = isBackup ? EsriWorkspaceHelper.GetBackupDatasetName(datasetName, backupPostfix) : datasetName;
            IDataset dataset = EsriWorkspaceHelper.GetDatasetByName(_workspace, targetDatasetName, esriDatasetType.esriDTAny);
            // A missing target dataset throws even when skipInvalidFeatures is set.
            if (dataset == null)
            {
                throw new Exception(string.Format("Dataset {0} neexistuje v cilovem workspace, nelze provest INSERT.", targetDatasetName));
            }

            _logger.Info("Provadim INSERT v {0}...", dataset.BrowseName);

            //pole datasetu podle definice prvku (podle puvodniho nazvu datasetu) a jejich poradi v cili
            IList<FieldInfoAttribute> fieldsAttribs = GdbFeatureHelper.GetFieldsForDataset(featureType, datasetName);
            ITable table = dataset as ITable;
            Dictionary<FieldInfoAttribute, int> fieldIndexes = new Dictionary<FieldInfoAttribute, int>();
            // Geometry fields are kept out of the index map. Fields not found in the target are
            // left out silently and never written.
            foreach (FieldInfoAttribute fieldInfo in fieldsAttribs.Where(f => f.FieldType != "Geometry"))
            {
                int index = table.FindField(EsriWorkspaceHelper.GetDbFieldName(dataset, fieldInfo.Name));
                if (index != -1)
                {
                    fieldIndexes.Add(fieldInfo, index);
                }
            }
            List<FieldInfoAttribute> geomFieldsAttribs = fieldsAttribs.Where(f => f.FieldType == "Geometry").ToList();

            IFeatureClass featureClass = dataset as IFeatureClass;
            //prvek s prazdnym polygonem se do polygonove tridy prvku nevklada (skipNullPolygons)
            bool skipNullPolygons = Config.ConfigFile.SkipNullPolygons && featureClass != null && featureClass.ShapeType == esriGeometryType.esriGeometryPolygon;
            int countInserted = 0;

            using (ComReleaser comReleaser = new ComReleaser())
            {
                //pri preskakovani neplatnych prvku se nebufferuje, chyba se tak projevi u konkretniho prvku
                IFeatureCursor featureCursor = null;
                ICursor cursor = null;
                int shapeIndex = -1;
                ISpatialReference spatialReference = null;
                if (featureClass != null)
                {
                    // Load-only mode is used only in the backup workspace and is switched off
                    // again after the flush.
                    if (_isBackupWorkspace)
                    {
                        SetLoadOnlyMode(featureClass);
                    }
                    // When invalid features are not skipped, inserts are buffered. A failure may
                    // then surface at Flush, outside the per-feature catch.
                    featureCursor = featureClass.Insert(!skipInvalidFeatures);
                    comReleaser.ManageLifetime(featureCursor);
                    // Uses the class's own shape field, whatever the geometry field is named in
                    // the feature definition.
                    shapeIndex = featureClass.Fields.FindField(featureClass.ShapeFieldName);
                    spatialReference = ((IGeoDataset)featureClass).SpatialReference;
                }
                else
                {
                    cursor = table.Insert(!skipInvalidFeatures);
                    comReleaser.ManageLifetime(cursor);
                }

                foreach (IGdbFeature feature in rows)
                {
                    try
                    {
                        if (featureClass != null)
                        {
                            IFeatureBuffer featureBuffer = featureClass.CreateFeatureBuffer();
                            foreach (KeyValuePair<FieldInfoAttribute, int> field in fieldIndexes)
                            {
                                featureBuffer.set_Value(field.Value, GetDbValue(field.Key, feature.GetFieldValue(field.Key.Name)));
                            }

                            // Skipped null polygons are neither counted nor added to
                            // skippedFeatures.
                            IGeometry shape = GetShape(feature, geomFieldsAttribs, spatialReference);
                            if (skipNullPolygons && (shape == null || shape.IsEmpty))
                            {
                                _logger.Warn("Prvek {0} s id {1} se nevklada do {2}, bude preskocen. Duvod: polygon je null nebo prazdny.", featureType.Name, feature.GetPrimaryKeyValue(), dataset.BrowseName);
                                continue;
                            }
                            // A null shape leaves the shape field unset.
                            if (shape != null)
                            {
                                featureBuffer.set_Value(shapeIndex, shape);
                            }
                            featureCursor.InsertFeature(featureBuffer);
                        }
                        else
                        {
                            IRowBuffer rowBuffer = table.CreateRowBuffer();
                            foreach (KeyValuePair<FieldInfoAttribute, int> field in fieldIndexes)
                            {
                                rowBuffer.set_Value(field.Value, GetDbValue(field.Key, feature.GetFieldValue(field.Key.Name)));
                            }
                            cursor.InsertRow(rowBuffer);
                        }
                        countInserted++;
                    }
                    catch (Exception e)
                    {
                        // Without skipping, the first failing feature is logged and rethrown,
                        // ending the whole insert.
                        if (!skipInvalidFeatures)
                        {
                            _logger.Error("Prvek {0} s id {1} se nepodarilo vlozit do {2}. Chyba: {3}", featureType.Name, feature.GetPrimaryKeyValue(), dataset.BrowseName, e.Message);
                            throw;
                        }

                        _logger.Warn("Prvek {0} s id {1} se nepodarilo vlozit do {2}, bude preskocen. Chyba: {3}", featureType.Name, feature.GetPrimaryKeyValue(), dataset.BrowseName, e.Message);
                        // The record carries the target dataset name, so in backup mode it
                        // includes the postfix.
                        skippedFeatures.Add(new WriteSkipLogFeature()
                        {
                            DatasetName = targetDatasetName,
                            FeatureName = featureType.GetFeatureName(),
                            FeatureId = feature.GetPrimaryKeyValue(),
                            Reason = e.Message,
                            Datum = DateTime.Now
                        });
                    }
                }

                if (featureCursor != null)
                {
                    featureCursor.Flush();
                    // Returns the backup class to a shared schema lock with load-only off.
                    if (_isBackupWorkspace)
                    {
                        ((IFeatureClassLoad)featureClass).LoadOnlyMode = false;
                        ((ISchemaLock)featureClass).ChangeSchemaLock(esriSchemaLock.esriSharedSchemaLock);
                    }
                }
                else
                {
                    cursor.Flush();
                }
            }

            _logger.Info("V {0} bylo vlozeno {1} zaznamu.", dataset.BrowseName, countInserted);
        }

        /// <summary>
        /// Vrati Esri geometrii prvku z prvniho geometrickeho pole datasetu, ktere neni null.
        /// </summary>
        private IGeometry GetShape(IGdbFeature feature, List<FieldInfoAttribute> geomFieldsAttribs, ISpatialReference spatialReference)
        {
            // Takes the first non-null value among the geometry fields, in definition order.
            object geometryValue = geomFieldsAttribs.Select(f => feature.GetFieldValue(f.Name)).FirstOrDefault(v => v != null);
            IGeometry shape = _geometryConverter.ToEsriGeometry(geometryValue);
            if (shape != null)
            {
                // Assigns the target class's spatial reference to the geometry.
                shape.SpatialReference = spatialReference;
            }
            return shape;
        }

        /// <summary>
        /// Prevede hodnotu pole prvku na hodnotu pro pole gdb podle typu pole.
        /// </summary>
        private object GetDbValue(FieldInfoAttribute fieldInfo, object value)
        {
            // Null becomes DBNull.Value so the buffer field is stored as a database null.
            if (value == null)
            {
                return DBNull.Value;
            }

            // Convert throws on values out of range. For example, 40000 for a SmallInteger field
            // exceeds 32767 and raises an OverflowException, which the per-feature catch then
            // handles.
            switch (EsriWorkspaceHelper.FieldType2EsriFieldType(fieldInfo.FieldType))
            {
                case esriFieldType.esriFieldTypeString:
                    return value.ToString();
                case esriFieldType.esriFieldTypeSmallInteger:
                    return Convert.ToInt16(value);
                case esriFieldType.esriFieldTypeInteger:
                    return Convert.ToInt32(value);
                case esriFieldType.esriFieldTypeSingle:
                    return Convert.ToSingle(value);
                case esriFieldType.esriFieldTypeDouble:
                    return Convert.ToDouble(value);
                case esriFieldType.esriFieldTypeDate:
                    return Convert.ToDateTime(value);
                // Any other field type gets the value unchanged.
                default:
                    return value;
            }
        }

        /// <summary>
        /// Nastavi u tridy prvku zalozni geodatabaze Load Only mod (stejne jako EsriWorkspaceHelper.CopyFeatures).
        /// </summary>
        private void SetLoadOnlyMode(IFeatureClass featureClass)
        {
            try
            {
                _logger.Trace("Nastavuji zamek schematu na Exclusive...");
                ((ISchemaLock)featureClass).ChangeSchemaLock(esriSchemaLock.esriExclusiveSchemaLock);
                ((IFeatureClassLoad)featureClass).LoadOnlyMode = true;
            }
            catch (Exception)
            {
                // The failure is only logged. The insert proceeds without load-only mode.
                _logger.Warn("Nastaveni Load Only modu se nezdarilo.");
            }
        }
    }
}
