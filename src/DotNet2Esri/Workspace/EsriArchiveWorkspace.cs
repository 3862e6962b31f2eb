/*
 * Builds an archive geodatabase that holds only the datasets named in a given list, each under the
 * archive name from EsriWorkspaceHelper.GetArchiveDatasetName. It reuses the base Open and
 * replaces schema setup with dataset creation alone, so no domains, relationship classes or index
 * checks are made.
 */
using RALRARIX.DotNet2Esri.Helpers;
using RALRARIX.DotNet2Esri.Interfaces;
using RALRARIX.VFR.GdbFeature;
using System;
using System.Collections.Generic;
using System.Linq;

namespace RALRARIX.DotNet2Esri.Workspace
{
    public class EsriArchiveWorkspace : EsriWorkspace
    {
        /// <summary>
        /// Original (non-archive) dataset names to archive; CreateDataset skips every definition
        /// whose name is not in this list.
        /// </summary>
        public List<string> ArchiveDatasets { get; set; }

        public EsriArchiveWorkspace(string workspacePath,
            List<IGdbFeaturesContainer> featureTypesContainers,
            List<IGdbDomainsContainer> domainsContainer,
            IGeometryConverter geomConverter,
            List<string> archiveDatasets)
            : base(workspacePath, featureTypesContainers, domainsContainer, geomConverter)
        {
            // The list is stored as passed; a null list makes CreateDataset throw on its first
            // Contains call.
            this.ArchiveDatasets = archiveDatasets;
        }

        protected override void InitGdbSchema()
        {
            _logger.Info("Inicializuji schema geodatabaze pro archivaci {0}...", this.Workspace.PathName);
            // InitDatasets still fills _datasetsDefs under the original names, because each
            // definition is added before the overridden CreateDataset renames it.
            this.InitDatasets();

            _logger.Info("Inicializace schematu hotova.");
        }

        protected override void CreateDataset(EsriDatasetDef esriDatasetDef)
        {
            //Colections of archives
            if (!this.ArchiveDatasets.Contains(esriDatasetDef.DatasetName))
                return;

            string originalName = esriDatasetDef.DatasetName;
            // This renames the shared definition object in place, so from here its DatasetName is
            // the archive name while its _datasetsDefs key stays the original name, and it stays
            // renamed even when the dataset already exists below.
            esriDatasetDef.DatasetName = EsriWorkspaceHelper.GetArchiveDatasetName(originalName);

            //Trida typu prvku uz existuje
            if (EsriWorkspaceHelper.GetDatasetByName(this.Workspace, esriDatasetDef.DatasetName, ESRI.ArcGIS.Geodatabase.esriDatasetType.esriDTAny) != null)
                return;

            //vytvoreni tridy na zaklade geometrickeho typu
            if (esriDatasetDef.EsriDatasetType == ESRI.ArcGIS.Geodatabase.esriDatasetType.esriDTFeatureClass)
            {
                EsriWorkspaceHelper.CreateFeatureClass(this.Workspace, esriDatasetDef);
            }
            else if (esriDatasetDef.EsriDatasetType == ESRI.ArcGIS.Geodatabase.esriDatasetType.esriDTTable)
            {
                EsriWorkspaceHelper.CreateTable(this.Workspace, esriDatasetDef);
            }
        }
    }
}
