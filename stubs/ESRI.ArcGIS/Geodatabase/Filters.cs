// Stand-in for ArcObjects (ESRI.ArcGIS.Geodatabase): query and spatial filters, table sort and query definitions.
// Where clauses, join expressions and sub-fields are handed to SQLite as the calling code writes them.
using System;
using System.Collections.Generic;
using System.Linq;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Geometry;

namespace ESRI.ArcGIS.Geodatabase
{
    public class QueryFilterClass : IQueryFilter
    {
        public string WhereClause { get; set; } = "";
        public string SubFields { get; set; } = "*";
    }

    /// <summary>The coclass-interface spelling: new QueryFilter().</summary>
    public class QueryFilter : QueryFilterClass
    {
    }

    /// <summary>
    /// SpatialRel relates the filter geometry to the rows: esriSpatialRelWithin finds the rows whose shape contains
    /// the filter geometry, esriSpatialRelContains the rows whose shape lies within it. A feature class has one shape
    /// field, the one GeometryField names.
    /// </summary>
    public class SpatialFilterClass : QueryFilterClass, ISpatialFilter
    {
        public IGeometry Geometry { get; set; }
        public string GeometryField { get; set; }
        public esriSpatialRelEnum SpatialRel { get; set; }
    }

    /// <summary>Sorts the rows of a table (after a filter) by the listed fields, each ascending unless set otherwise.</summary>
    public class TableSortClass : ITableSort
    {
        private readonly Dictionary<string, bool> _ascending = new Dictionary<string, bool>(StringComparer.OrdinalIgnoreCase);

        public ITable Table { get; set; }
        public IQueryFilter QueryFilter { get; set; }
        public string Fields { get; set; }
        public ICursor Rows { get; private set; }

        public void set_Ascending(string field, bool value)
        {
            _ascending[field] = value;
        }

        public void Sort(ITrackCancel trackCancel)
        {
            bool ascending;
            string orderBy = string.Join(", ", Fields.Split(',').Select(f => f.Trim())
                .Select(f => FgdbWorkspace.Quote(f) + (_ascending.TryGetValue(f, out ascending) && !ascending ? " DESC" : "")));
            Rows = ((FgdbTable)Table).Select(QueryFilter, orderBy, false);
        }
    }

    /// <summary>
    /// A query over tables joined in SQL (Tables like "A LEFT JOIN B ON A.x = B.y"). The result fields are named as
    /// the sub-fields are written ("A.x") and typed after the dataset fields they name.
    /// </summary>
    internal class FgdbQueryDef : IQueryDef
    {
        private readonly FgdbWorkspace _workspace;

        internal FgdbQueryDef(FgdbWorkspace workspace)
        {
            _workspace = workspace;
        }

        public string Tables { get; set; }
        public string WhereClause { get; set; }
        public string SubFields { get; set; } = "*";

        public ICursor Evaluate()
        {
            string sql = "SELECT " + SubFields + " FROM " + Tables + (string.IsNullOrWhiteSpace(WhereClause) ? "" : " WHERE " + WhereClause);
            FieldsClass fields = null;
            if (SubFields.Trim() != "*")
            {
                fields = new FieldsClass();
                Dictionary<string, IDataset> datasets = new Dictionary<string, IDataset>(StringComparer.OrdinalIgnoreCase);
                foreach (string column in SubFields.Split(',').Select(c => c.Trim()))
                {
                    int dot = column.LastIndexOf('.');
                    string table = dot < 0 ? "" : column.Substring(0, dot);
                    if (!datasets.ContainsKey(table))
                    {
                        datasets[table] = _workspace.OpenDataset(table);
                    }
                    FgdbTable dataset = datasets[table] as FgdbTable;
                    int index = dataset == null ? -1 : dataset.FindField(column.Substring(dot + 1));
                    fields.AddField(index == -1 ? new FieldClass() { Name = column, Type = esriFieldType.esriFieldTypeBlob }
                        : ((FieldClass)dataset.Fields.get_Field(index)).Renamed(column));
                }
            }
            return new FgdbCursor(_workspace, null, fields, sql, new List<object>(), null, false);
        }
    }
}
