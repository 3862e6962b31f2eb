// Stand-in for ArcObjects (ESRI.ArcGIS.Geodatabase): tables, feature classes and relationship classes of the file
// geodatabase stand-in. A feature class keeps its shape in the shape field's column (see GeometryBlob) and the
// shape's envelope in four hidden columns, which narrow a spatial filter before its predicate is evaluated.
using System;
using System.Collections.Generic;
using System.Linq;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Geometry;
using NetTopologySuite.Geometries.Prepared;

namespace ESRI.ArcGIS.Geodatabase
{
    internal class FgdbTable : IDataset, ITable, IObjectClass, ISchemaLock, IClassSchemaEdit3
    {
        protected readonly FgdbWorkspace Workspace;
        internal readonly FieldsClass TableFields;

        internal FgdbTable(FgdbWorkspace workspace, object[] item)
        {
            Workspace = workspace;
            ObjectClassID = Convert.ToInt32(item[0]);
            Name = (string)item[1];
            TableFields = workspace.LoadFields(Name, GeometryDef(item));
        }

        protected virtual IGeometryDef GeometryDef(object[] item)
        {
            return null;
        }

        #region IDataset, IObjectClass, schema

        public string Name { get; private set; }
        public string BrowseName { get { return Name; } }
        public virtual esriDatasetType Type { get { return esriDatasetType.esriDTTable; } }
        public IName FullName { get { return new FgdbDatasetName(Workspace, Name); } }
        public int ObjectClassID { get; private set; }
        public IFields Fields { get { return TableFields; } }
        public string OIDFieldName { get { return TableFields.List.First(f => f.Type == esriFieldType.esriFieldTypeOID).Name; } }

        public IndexedProperty<esriRelRole, IEnumRelationshipClass> RelationshipClasses
        {
            get { return new IndexedProperty<esriRelRole, IEnumRelationshipClass>(role => Workspace.RelationshipClasses(Name, role)); }
        }

        public bool CanDelete()
        {
            return true;
        }

        public void Delete()
        {
            Workspace.DeleteDataset(Name);
        }

        public int FindField(string name)
        {
            return TableFields.FindField(name);
        }

        public void AddField(IField field)
        {
            Workspace.Atomic(() =>
            {
                Workspace.Execute("ALTER TABLE " + FgdbWorkspace.Quote(Name) + " ADD COLUMN " + FgdbWorkspace.Quote(field.Name) + " " + FgdbWorkspace.SqlType(field.Type));
                Workspace.AddFieldRecord(Name, TableFields.FieldCount, field);
            });
            TableFields.AddField(field);
        }

        /// <summary>Schema locks matter between processes sharing a geodatabase; this stand-in has one user, so any lock is granted.</summary>
        public void ChangeSchemaLock(esriSchemaLock schemaLock)
        {
        }

        public void AlterAliasName(string name)
        {
            Workspace.Execute("UPDATE GDB_Items SET AliasName = @p0 WHERE Name = @p1", name, Name);
        }

        public IIndexes Indexes { get { return new FgdbIndexes(this); } }

        public void AddIndex(IIndex index)
        {
            List<IField> fields = ((FieldsClass)index.Fields).List;
            Workspace.Execute("CREATE " + (index.IsUnique ? "UNIQUE " : "") + "INDEX " + FgdbWorkspace.Quote(index.Name) + " ON " + FgdbWorkspace.Quote(Name) +
                " (" + string.Join(", ", fields.Select(f => FgdbWorkspace.Quote(f.Name) + (index.IsAscending ? "" : " DESC"))) + ")");
        }

        /// <summary>
        /// Only SQLite indexes made with AddIndex can be found. The object ID column is an INTEGER
        /// PRIMARY KEY with no index of its own, so asking for it finds nothing, while a file
        /// geodatabase reports an index on its object ID field and a spatial index on its shape
        /// field.
        /// </summary>
        internal List<IIndex> FindIndexes(string fieldName)
        {
            List<IIndex> found = new List<IIndex>();
            foreach (object[] index in Workspace.Query("SELECT name, \"unique\" FROM pragma_index_list(@p0)", Name))
            {
                List<object[]> columns = Workspace.Query("SELECT name, desc FROM pragma_index_xinfo(@p0) WHERE key = 1 ORDER BY seqno", index[0]);
                if (columns.Any(c => string.Equals(c[0] as string, fieldName, StringComparison.OrdinalIgnoreCase)))
                {
                    FieldsClass fields = new FieldsClass();
                    columns.ForEach(c => fields.AddField(TableFields.get_Field(TableFields.FindField((string)c[0]))));
                    found.Add(new IndexClass() { Name = (string)index[0], Fields = fields, IsUnique = Convert.ToInt32(index[1]) != 0, IsAscending = Convert.ToInt32(columns[0][1]) == 0 });
                }
            }
            return found;
        }

        #endregion

        #region Rows

        public ICursor Search(IQueryFilter queryFilter, bool recycling)
        {
            // The recycling flag is ignored: every NextRow builds a new FgdbRow. A recycling
            // ArcObjects cursor hands back the same row object each time with new values, so here
            // rows kept from the cursor stay distinct.
            return Select(queryFilter, null, false);
        }

        /// <summary>An update cursor; its rows are read at once, so updates cannot disturb the reading.</summary>
        public ICursor Update(IQueryFilter queryFilter, bool recycling)
        {
            return Select(queryFilter, null, true);
        }

        /// <summary>An insert cursor; each row is written when inserted, so Flush has nothing left to do.</summary>
        public ICursor Insert(bool useBuffering)
        {
            return new FgdbCursor(this);
        }

        public IRowBuffer CreateRowBuffer()
        {
            return new FgdbRow(TableFields, Enumerable.Repeat((object)DBNull.Value, TableFields.FieldCount).ToArray());
        }

        public int RowCount(IQueryFilter queryFilter)
        {
            if (IsSpatial(queryFilter))
            {
                int count = 0;
                using (FgdbCursor cursor = Select(queryFilter, null, false))
                {
                    while (cursor.NextRow() != null) count++;
                }
                return count;
            }
            List<object> args = new List<object>();
            return Convert.ToInt32(Workspace.Scalar("SELECT COUNT(*) FROM " + FgdbWorkspace.Quote(Name) + Where(queryFilter, args), args.ToArray()));
        }

        public void DeleteSearchedRows(IQueryFilter queryFilter)
        {
            if (IsSpatial(queryFilter))
            {
                List<object> oids = new List<object>();
                using (FgdbCursor cursor = Select(queryFilter, null, false))
                {
                    for (IRow row = cursor.NextRow(); row != null; row = cursor.NextRow()) oids.Add(row.get_Value(row.Fields.FindField(OIDFieldName)));
                }
                oids.ForEach(oid => Workspace.Execute("DELETE FROM " + FgdbWorkspace.Quote(Name) + " WHERE " + FgdbWorkspace.Quote(OIDFieldName) + " = @p0", oid));
                return;
            }
            List<object> args = new List<object>();
            Workspace.Execute("DELETE FROM " + FgdbWorkspace.Quote(Name) + Where(queryFilter, args), args.ToArray());
        }

        private static bool IsSpatial(IQueryFilter filter)
        {
            ISpatialFilter spatialFilter = filter as ISpatialFilter;
            return spatialFilter != null && spatialFilter.Geometry != null;
        }

        /// <summary>The cursor's fields: all, or the OID field and the listed sub-fields (names may be table-qualified).</summary>
        private FieldsClass SubFields(string subFields)
        {
            if (string.IsNullOrWhiteSpace(subFields) || subFields.Trim() == "*")
            {
                return TableFields;
            }
            FieldsClass fields = new FieldsClass();
            fields.AddField(TableFields.get_Field(TableFields.FindField(OIDFieldName)));
            foreach (string name in subFields.Split(',').Select(s => s.Trim()))
            {
                int index = TableFields.FindField(name.Substring(name.LastIndexOf('.') + 1));
                if (index == -1)
                {
                    throw new ArgumentException(string.Format("An expected Field was not found or could not be retrieved properly: {0} ({1}).", name, Name));
                }
                if (fields.FindField(TableFields.get_Field(index).Name) == -1)
                {
                    fields.AddField(TableFields.get_Field(index));
                }
            }
            return fields;
        }

        private string Where(IQueryFilter filter, List<object> args)
        {
            List<string> conditions = new List<string>();
            if (filter != null && !string.IsNullOrWhiteSpace(filter.WhereClause))
            {
                conditions.Add("(" + filter.WhereClause + ")");
            }
            if (IsSpatial(filter))
            {
                //the row envelope must contain the query envelope (Within) or lie within it (Contains)
                NetTopologySuite.Geometries.Envelope e = NtsGeometry.ToNts(((ISpatialFilter)filter).Geometry).EnvelopeInternal;
                string op = ((ISpatialFilter)filter).SpatialRel == esriSpatialRelEnum.esriSpatialRelWithin ? "<=" : ">=";
                string opMax = op == "<=" ? ">=" : "<=";
                conditions.Add(string.Format("GDB_XMIN {0} @p{2} AND GDB_YMIN {0} @p{3} AND GDB_XMAX {1} @p{4} AND GDB_YMAX {1} @p{5}", op, opMax,
                    args.Count, args.Count + 1, args.Count + 2, args.Count + 3));
                args.AddRange(new object[] { e.MinX, e.MinY, e.MaxX, e.MaxY });
            }
            return conditions.Count == 0 ? "" : " WHERE " + string.Join(" AND ", conditions);
        }

        /// <summary>
        /// The spatial relation, evaluated on the stored shape (a raw column value): esriSpatialRelWithin - the shape
        /// contains the filter geometry; esriSpatialRelContains - the shape lies within the filter geometry.
        /// </summary>
        private Func<object, bool> SpatialPredicate(ISpatialFilter filter, IField shapeField)
        {
            NetTopologySuite.Geometries.Geometry query = NtsGeometry.ToNts(filter.Geometry);
            ISpatialReference sr = shapeField.GeometryDef.SpatialReference;
            // Only these two relations are evaluated. ArcObjects also offers others, such as
            // esriSpatialRelIntersects, and with those every spatial Search, count or delete here
            // throws before any row is read.
            switch (filter.SpatialRel)
            {
                case esriSpatialRelEnum.esriSpatialRelWithin:
                    return raw => !(raw is DBNull) && NtsGeometry.ToNts(GeometryBlob.Read((byte[])raw, sr)).Contains(query);
                case esriSpatialRelEnum.esriSpatialRelContains:
                    IPreparedGeometry prepared = PreparedGeometryFactory.Prepare(query);
                    return raw => !(raw is DBNull) && prepared.Contains(NtsGeometry.ToNts(GeometryBlob.Read((byte[])raw, sr)));
                default:
                    throw new NotSupportedException(string.Format("The spatial relation {0} is not supported by this stand-in.", filter.SpatialRel));
            }
        }

        internal FgdbCursor Select(IQueryFilter filter, string orderBy, bool readAll)
        {
            FieldsClass fields = SubFields(filter == null ? null : filter.SubFields);
            List<object> args = new List<object>();
            string columns = string.Join(", ", fields.List.Select(f => FgdbWorkspace.Quote(f.Name)));
            Func<object, bool> predicate = null;
            if (IsSpatial(filter))
            {
                IField shapeField = TableFields.List.First(f => f.Type == esriFieldType.esriFieldTypeGeometry);
                predicate = SpatialPredicate((ISpatialFilter)filter, shapeField);
                columns += ", " + FgdbWorkspace.Quote(shapeField.Name);
            }
            string sql = "SELECT " + columns + " FROM " + FgdbWorkspace.Quote(Name) + Where(filter, args) + (orderBy == null ? "" : " ORDER BY " + orderBy);
            return new FgdbCursor(Workspace, this, fields, sql, args, predicate, readAll);
        }

        /// <summary>The columns to write and their values: every editable field, and for a shape its envelope.</summary>
        private void Columns(FgdbRow row, List<string> columns, List<object> values)
        {
            for (int i = 0; i < row.RowFields.FieldCount; i++)
            {
                IField field = row.RowFields.get_Field(i);
                if (!field.Editable)
                {
                    continue;
                }
                columns.Add(field.Name);
                values.Add(FieldValues.ToDb(field, row.Values[i]));
                if (field.Type == esriFieldType.esriFieldTypeGeometry)
                {
                    NetTopologySuite.Geometries.Envelope e = values[values.Count - 1] is DBNull ? null : NtsGeometry.ToNts((IGeometry)row.Values[i]).EnvelopeInternal;
                    bool none = e == null || e.IsNull;
                    columns.AddRange(new[] { "GDB_XMIN", "GDB_YMIN", "GDB_XMAX", "GDB_YMAX" });
                    values.AddRange(none ? new object[] { null, null, null, null } : new object[] { e.MinX, e.MinY, e.MaxX, e.MaxY });
                }
            }
        }

        internal int InsertRow(FgdbRow buffer)
        {
            List<string> columns = new List<string>();
            List<object> values = new List<object>();
            Columns(buffer, columns, values);
            Workspace.Execute("INSERT INTO " + FgdbWorkspace.Quote(Name) + " (" + string.Join(", ", columns.Select(FgdbWorkspace.Quote)) + ") VALUES (" +
                string.Join(", ", Enumerable.Range(0, values.Count).Select(i => "@p" + i)) + ")", values.ToArray());
            return Convert.ToInt32(Workspace.Scalar("SELECT last_insert_rowid()"));
        }

        internal void UpdateRow(FgdbRow row)
        {
            List<string> columns = new List<string>();
            List<object> values = new List<object>();
            Columns(row, columns, values);
            values.Add(row.Values[row.RowFields.FindField(OIDFieldName)]);
            Workspace.Execute("UPDATE " + FgdbWorkspace.Quote(Name) + " SET " + string.Join(", ", columns.Select((c, i) => FgdbWorkspace.Quote(c) + " = @p" + i)) +
                " WHERE " + FgdbWorkspace.Quote(OIDFieldName) + " = @p" + columns.Count, values.ToArray());
        }

        #endregion
    }

    internal class FgdbFeatureClass : FgdbTable, IFeatureClass, IGeoDataset, IFeatureClassLoad
    {
        internal FgdbFeatureClass(FgdbWorkspace workspace, object[] item) : base(workspace, item)
        {
            ShapeType = (esriGeometryType)Convert.ToInt32(item[4]);
            ShapeFieldName = (string)item[5];
            SpatialReference = workspace.SpatialReference(item[6]);
        }

        protected override IGeometryDef GeometryDef(object[] item)
        {
            return new GeometryDefClass() { GeometryType = (esriGeometryType)Convert.ToInt32(item[4]), SpatialReference = Workspace.SpatialReference(item[6]) };
        }

        public override esriDatasetType Type { get { return esriDatasetType.esriDTFeatureClass; } }
        public esriGeometryType ShapeType { get; private set; }
        public string ShapeFieldName { get; private set; }
        public ISpatialReference SpatialReference { get; private set; }

        /// <summary>Load-only mode defers index maintenance in a real geodatabase; SQLite keeps its indexes as it goes.</summary>
        public bool LoadOnlyMode { get; set; }

        public int FeatureCount(IQueryFilter queryFilter)
        {
            return RowCount(queryFilter);
        }

        IFeatureCursor IFeatureClass.Search(IQueryFilter filter, bool recycling)
        {
            return Select(filter, null, false);
        }

        IFeatureCursor IFeatureClass.Insert(bool useBuffering)
        {
            return new FgdbCursor(this);
        }

        public IFeatureBuffer CreateFeatureBuffer()
        {
            return (IFeatureBuffer)CreateRowBuffer();
        }
    }

    internal class FgdbRelationshipClass : IRelationshipClass, IDataset
    {
        private readonly FgdbWorkspace _workspace;
        private readonly string _origin, _destination;

        internal FgdbRelationshipClass(FgdbWorkspace workspace, object[] item)
        {
            _workspace = workspace;
            Name = (string)item[1];
            _origin = (string)item[7];
            _destination = (string)item[8];
            Cardinality = (esriRelCardinality)Convert.ToInt32(item[9]);
            OriginPrimaryKey = item[10] as string;
            OriginForeignKey = item[11] as string;
        }

        public string Name { get; private set; }
        public string BrowseName { get { return Name; } }
        public esriDatasetType Type { get { return esriDatasetType.esriDTRelationshipClass; } }
        public IName FullName { get { return new FgdbDatasetName(_workspace, Name); } }
        public esriRelCardinality Cardinality { get; private set; }
        public IObjectClass OriginClass { get { return (IObjectClass)_workspace.OpenDataset(_origin); } }
        public IObjectClass DestinationClass { get { return (IObjectClass)_workspace.OpenDataset(_destination); } }
        public string OriginPrimaryKey { get; private set; }
        public string OriginForeignKey { get; private set; }

        public bool CanDelete()
        {
            return true;
        }

        public void Delete()
        {
            _workspace.DeleteDataset(Name);
        }
    }

    internal class FgdbIndexes : IIndexes
    {
        private readonly FgdbTable _table;

        internal FgdbIndexes(FgdbTable table)
        {
            _table = table;
        }

        public IEnumIndex FindIndexesByFieldName(string fieldName)
        {
            return new EnumIndex(_table.FindIndexes(fieldName));
        }
    }
}
