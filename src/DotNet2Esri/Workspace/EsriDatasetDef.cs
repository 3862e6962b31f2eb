/*
 * Holds the schema description of one output dataset, taken from a feature type's declarations
 * through GdbFeatureHelper: name, alias, fields, geometry type, primary and foreign key field
 * names. A definition with no geometry becomes a table, and any other becomes a feature class;
 * workspaces pass it to EsriWorkspaceHelper to create the dataset and read it again when checking
 * indexes and attributes.
 */
using RALRARIX.DotNet2Esri.Interfaces;
using RALRARIX.VFR.GdbFeature;
using RALRARIX.VFR.GdbFeature.Attributes;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using System;
using System.Collections.Generic;

namespace RALRARIX.DotNet2Esri.Workspace
{
    public class EsriDatasetDef
    {
        /// <summary>
        /// Settable because archive and backup workspaces rename a definition in place before
        /// creating its dataset.
        /// </summary>
        public string DatasetName { get; set; }
        public string DatasetAliasName { get; set; }
        public esriDatasetType EsriDatasetType { get; private set; }
        public esriGeometryType EsriGeometryType { get; private set; }
        /// <summary>
        /// Seznam vsech poli datasetu
        /// </summary>
        public IList<FieldInfoAttribute> FieldsAttribs { get; private set; }
        public string PrimaryKeyFieldName { get; private set; }
        public List<string> ForeignKeyFieldNames { get; private set; }
        public Type FeatureType { get; private set; }

        /// <summary>
        /// One feature type can give several definitions, one per output dataset name, so fields,
        /// alias and geometry are looked up for the given dataset name, while the key field names
        /// depend only on the type.
        /// </summary>
        public EsriDatasetDef(string datasetName, Type featureType, IGeometryConverter geomConverter)
        {

            this.DatasetName = datasetName;
            this.DatasetAliasName = GdbFeatureHelper.GetDatasetAliasName(featureType, datasetName);
            this.FieldsAttribs = GdbFeatureHelper.GetFieldsForDataset(featureType, this.DatasetName);
            // The converter maps the declared geometry type to an ESRI geometry type, and a result
            // of esriGeometryNull later makes the dataset a table.
            this.EsriGeometryType = geomConverter.GetEsriGeomType(GdbFeatureHelper.GetDatasetGeometryType(featureType, datasetName));
            // Must run after EsriGeometryType is set, since GetEsriDatasetType reads that
            // property.
            this.EsriDatasetType = this.GetEsriDatasetType();
            this.PrimaryKeyFieldName = GdbFeatureHelper.GetPrimaryKeyFieldName(featureType);
            this.ForeignKeyFieldNames = GdbFeatureHelper.GetAllForeignKeyFieldNames(featureType);
            this.FeatureType = featureType;
        }

        /// <summary>
        /// Returns esriDTTable only when the geometry type is esriGeometryNull, and
        /// esriDTFeatureClass for every other geometry type.
        /// </summary>
        private esriDatasetType GetEsriDatasetType()
        {
            if (this.EsriGeometryType == esriGeometryType.esriGeometryNull)
                return esriDatasetType.esriDTTable;
            else
                return esriDatasetType.esriDTFeatureClass;
        }


    }
}
