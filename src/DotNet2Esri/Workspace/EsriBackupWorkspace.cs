/*
 * Creates a file geodatabase for backups and gives every feature dataset or table three copies,
 * named by EsriWorkspaceHelper.GetBackupDatasetName with "Insert", "Update" and "Delete". Open
 * makes a new file geodatabase instead of opening an existing one, then runs a reduced schema
 * setup that only creates datasets. The three copies share one definition whose name is switched
 * before each create call.
 */
using RALRARIX.DotNet2Esri.Helpers;
using RALRARIX.DotNet2Esri.Interfaces;
using RALRARIX.VFR.GdbFeature;
using ESRI.ArcGIS.Geodatabase;
using System;
using System.Collections.Generic;

namespace RALRARIX.DotNet2Esri.Workspace
{
    public class EsriBackupWorkspace : EsriWorkspace
    {

        public EsriBackupWorkspace(string workspacePath,
            List<IGdbFeaturesContainer> featureTypesContainers,
            List<IGdbDomainsContainer> domainsContainer,
            IGeometryConverter geomConverter)
            : base(workspacePath, featureTypesContainers, domainsContainer, geomConverter)
        {
        }

        public override void Open()
        {
            char separator = System.IO.Path.DirectorySeparatorChar;
            // The path is split at the last directory separator, for example "C:\data\backup.gdb"
            // gives folder "C:\data" and file name "backup.gdb"; a path with no separator makes
            // LastIndexOf return -1 and Substring throw.
            string path = this._workspacePath.Substring(0, this._workspacePath.LastIndexOf(separator));
            string fileName = this._workspacePath.Substring(this._workspacePath.LastIndexOf(separator) + 1);
            this.Workspace = EsriWorkspaceHelper.CreateFGDBWorkspace(path, fileName);

            if (this.Workspace == null)
                throw new Exception(string.Format("Nepodarilo se otevrit cilovy workspace {0}", this._workspacePath));

            // Schema setup runs only after a workspace was obtained, since it reads
            // Workspace.PathName and creates datasets in it.
            this.InitGdbSchema();

        }

        protected override void InitGdbSchema()
        {
            _logger.Info("Inicializuji schema geodatabaze pro zalohu {0}...", this.Workspace.PathName);
            // Only datasets are created; the base steps for domains, relationship classes and
            // indexes are not run for backups.
            this.InitDatasets();

            _logger.Info("Inicializace schematu hotova.");
        }

        protected override void CreateDataset(EsriDatasetDef esriDatasetDef)
        {
            //Trida typu prvku uz existuje
            if (EsriWorkspaceHelper.GetDatasetByName(this.Workspace, EsriWorkspaceHelper.GetBackupDatasetName(esriDatasetDef.DatasetName, "Insert"), ESRI.ArcGIS.Geodatabase.esriDatasetType.esriDTAny) != null)
                return;

            // The original name must be kept here because DatasetName is overwritten for each of
            // the three copies; after this method the definition held in _datasetsDefs carries the
            // "Delete" name.
            string originalName = esriDatasetDef.DatasetName;

            //vytvoreni datasetu na zaklade geometrickeho typu
            if (esriDatasetDef.EsriDatasetType == ESRI.ArcGIS.Geodatabase.esriDatasetType.esriDTFeatureClass)
            {
                esriDatasetDef.DatasetName = EsriWorkspaceHelper.GetBackupDatasetName(originalName, "Insert");
                EsriWorkspaceHelper.CreateFeatureClass(this.Workspace, esriDatasetDef);

                esriDatasetDef.DatasetName = EsriWorkspaceHelper.GetBackupDatasetName(originalName, "Update");
                EsriWorkspaceHelper.CreateFeatureClass(this.Workspace, esriDatasetDef);

                esriDatasetDef.DatasetName = EsriWorkspaceHelper.GetBackupDatasetName(originalName, "Delete");
                EsriWorkspaceHelper.CreateFeatureClass(this.Workspace, esriDatasetDef);
            }
            //vytvoreni tabulky na zaklade geometrickeho typu
            else if (esriDatasetDef.EsriDatasetType == ESRI.ArcGIS.Geodatabase.esriDatasetType.esriDTTable)
            {
                esriDatasetDef.DatasetName = EsriWorkspaceHelper.GetBackupDatasetName(originalName, "Insert");
                EsriWorkspaceHelper.CreateTable(this.Workspace, esriDatasetDef);

                esriDatasetDef.DatasetName = EsriWorkspaceHelper.GetBackupDatasetName(originalName, "Update");
                EsriWorkspaceHelper.CreateTable(this.Workspace, esriDatasetDef);

                esriDatasetDef.DatasetName = EsriWorkspaceHelper.GetBackupDatasetName(originalName, "Delete");
                EsriWorkspaceHelper.CreateTable(this.Workspace, esriDatasetDef);
            }
        }
    }
}
