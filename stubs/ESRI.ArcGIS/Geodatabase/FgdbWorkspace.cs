// Stand-in for ArcObjects (ESRI.ArcGIS.Geodatabase): the file geodatabase workspace. A file geodatabase is a
// folder named *.gdb holding one SQLite database (gdb.sqlite, made on first open, so an empty folder is an empty
// geodatabase). Each table or feature class is an SQLite table; its schema (fields, aliases, domains, geometry
// type, spatial reference) and the relationship classes are records in the GDB_* tables of the same database.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Geometry;
using Microsoft.Data.Sqlite;

namespace ESRI.ArcGIS.Geodatabase
{
    internal class FgdbWorkspace : IWorkspace, IWorkspace2, IFeatureWorkspace, IWorkspaceDomains, ITransactions
    {
        internal const string DatabaseFileName = "gdb.sqlite";
        internal const string ItemColumns = "ObjectClassID, Name, DatasetType, AliasName, ShapeType, ShapeFieldName, SRID, OriginClass, DestinationClass, Cardinality, OriginPrimaryKey, OriginForeignKey";
        private readonly SqliteConnection _connection;
        private SqliteTransaction _transaction;

        internal FgdbWorkspace(string pathName)
        {
            PathName = pathName;
            SQLitePCL.Batteries_V2.Init();
            _connection = new SqliteConnection(new SqliteConnectionStringBuilder() { DataSource = Path.Combine(pathName, DatabaseFileName), Pooling = false, DefaultTimeout = 5 }.ToString());
            _connection.Open();
            Execute("PRAGMA synchronous = OFF");
            Execute("CREATE TABLE IF NOT EXISTS GDB_Items (ObjectClassID INTEGER PRIMARY KEY AUTOINCREMENT, Name TEXT NOT NULL UNIQUE COLLATE NOCASE, DatasetType INTEGER NOT NULL, " +
                "AliasName TEXT, ShapeType INTEGER, ShapeFieldName TEXT, SRID INTEGER, OriginClass TEXT COLLATE NOCASE, DestinationClass TEXT COLLATE NOCASE, Cardinality INTEGER, " +
                "OriginPrimaryKey TEXT, OriginForeignKey TEXT);" +
                "CREATE TABLE IF NOT EXISTS GDB_Fields (ItemName TEXT NOT NULL COLLATE NOCASE, Position INTEGER NOT NULL, Name TEXT NOT NULL, FieldType INTEGER NOT NULL, " +
                "Length INTEGER, IsNullable INTEGER, Required INTEGER, AliasName TEXT, DomainName TEXT);" +
                "CREATE TABLE IF NOT EXISTS GDB_Domains (Name TEXT PRIMARY KEY COLLATE NOCASE, Description TEXT, FieldType INTEGER, SplitPolicy INTEGER, MergePolicy INTEGER);" +
                "CREATE TABLE IF NOT EXISTS GDB_CodedValues (DomainName TEXT NOT NULL COLLATE NOCASE, Code, Name TEXT)");
        }

        public string PathName { get; private set; }

        #region SQL

        internal static string Quote(string identifier)
        {
            return "\"" + identifier.Replace("\"", "\"\"") + "\"";
        }

        internal SqliteCommand Command(string sql, IList<object> args)
        {
            SqliteCommand command = _connection.CreateCommand();
            command.Transaction = _transaction;
            command.CommandText = sql;
            for (int i = 0; i < args.Count; i++)
            {
                command.Parameters.AddWithValue("@p" + i, args[i] ?? DBNull.Value);
            }
            return command;
        }

        internal int Execute(string sql, params object[] args)
        {
            using (SqliteCommand command = Command(sql, args))
            {
                return command.ExecuteNonQuery();
            }
        }

        internal object Scalar(string sql, params object[] args)
        {
            using (SqliteCommand command = Command(sql, args))
            {
                return command.ExecuteScalar();
            }
        }

        internal List<object[]> Query(string sql, params object[] args)
        {
            List<object[]> rows = new List<object[]>();
            using (SqliteCommand command = Command(sql, args))
            using (SqliteDataReader reader = command.ExecuteReader())
            {
                while (reader.Read())
                {
                    object[] row = new object[reader.FieldCount];
                    reader.GetValues(row);
                    rows.Add(row);
                }
            }
            return rows;
        }

        /// <summary>Runs a schema change all or nothing (inside or outside a user transaction).</summary>
        internal void Atomic(Action change)
        {
            Execute("SAVEPOINT gdb_schema");
            try
            {
                change();
                Execute("RELEASE gdb_schema");
            }
            catch
            {
                Execute("ROLLBACK TO gdb_schema");
                Execute("RELEASE gdb_schema");
                throw;
            }
        }

        #endregion

        #region Datasets

        private List<object[]> Items(esriDatasetType type)
        {
            return Query("SELECT " + ItemColumns + " FROM GDB_Items WHERE @p0 = 1 OR DatasetType = @p0 ORDER BY ObjectClassID", (int)type);
        }

        internal IDataset OpenDataset(object[] item)
        {
            switch ((esriDatasetType)Convert.ToInt32(item[2]))
            {
                case esriDatasetType.esriDTFeatureClass:
                    return new FgdbFeatureClass(this, item);
                case esriDatasetType.esriDTTable:
                    return new FgdbTable(this, item);
                default:
                    return new FgdbRelationshipClass(this, item);
            }
        }

        /// <summary>The dataset of that name (case-insensitive, as in a file geodatabase), or null.</summary>
        internal IDataset OpenDataset(string name)
        {
            object[] item = Query("SELECT " + ItemColumns + " FROM GDB_Items WHERE Name = @p0", name).FirstOrDefault();
            return item == null ? null : OpenDataset(item);
        }

        public IEnumDatasetName get_DatasetNames(esriDatasetType datasetType)
        {
            return new EnumDatasetName(Items(datasetType).Select(i => (IDatasetName)new FgdbDatasetName(this, (string)i[1])));
        }

        public IEnumDataset get_Datasets(esriDatasetType datasetType)
        {
            return new EnumDataset(Items(datasetType).Select(OpenDataset));
        }

        public bool get_NameExists(esriDatasetType type, string name)
        {
            return Items(type).Any(i => string.Equals((string)i[1], name, StringComparison.OrdinalIgnoreCase));
        }

        internal ISpatialReference SpatialReference(object srid)
        {
            // A missing or zero code gives null here, while an ArcObjects dataset without a known
            // coordinate system reports an unknown coordinate system object rather than null.
            return srid is DBNull || Convert.ToInt32(srid) == 0 ? null : new SpatialReferenceEnvironmentClass().CreateSpatialReference(Convert.ToInt32(srid));
        }

        internal FieldsClass LoadFields(string itemName, IGeometryDef geometryDef)
        {
            FieldsClass fields = new FieldsClass();
            foreach (object[] r in Query("SELECT Name, FieldType, Length, IsNullable, Required, AliasName, DomainName FROM GDB_Fields WHERE ItemName = @p0 ORDER BY Position", itemName))
            {
                FieldClass field = new FieldClass() { Name = (string)r[0], Type = (esriFieldType)Convert.ToInt32(r[1]), Length = Convert.ToInt32(r[2]),
                    IsNullable = Convert.ToInt32(r[3]) != 0, Required = Convert.ToInt32(r[4]) != 0, AliasName = r[5] as string,
                    Domain = r[6] is string ? get_DomainByName((string)r[6]) : null };
                field.GeometryDef = field.Type == esriFieldType.esriFieldTypeGeometry ? geometryDef : null;
                fields.AddField(field);
            }
            return fields;
        }

        internal void AddFieldRecord(string itemName, int position, IField field)
        {
            Execute("INSERT INTO GDB_Fields VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8)", itemName, position, field.Name, (int)field.Type, field.Length,
                field.IsNullable ? 1 : 0, field.Required ? 1 : 0, field.AliasName, field.Domain == null ? null : field.Domain.Name);
        }

        internal static string SqlType(esriFieldType type)
        {
            switch (type)
            {
                case esriFieldType.esriFieldTypeSmallInteger:
                case esriFieldType.esriFieldTypeInteger:
                    return "INTEGER";
                case esriFieldType.esriFieldTypeOID:
                    return "INTEGER PRIMARY KEY AUTOINCREMENT";
                case esriFieldType.esriFieldTypeSingle:
                case esriFieldType.esriFieldTypeDouble:
                    return "REAL";
                case esriFieldType.esriFieldTypeString:
                case esriFieldType.esriFieldTypeDate:
                    return "TEXT";
                default:
                    return "BLOB";
            }
        }

        private void CreateDataset(string name, IFields fields, esriDatasetType type, IGeometryDef geometryDef, string shapeFieldName)
        {
            List<IField> list = Enumerable.Range(0, fields.FieldCount).Select(fields.get_Field).ToList();
            string columns = string.Join(", ", list.Select(f => Quote(f.Name) + " " + SqlType(f.Type)));
            Atomic(() =>
            {
                Execute("CREATE TABLE " + Quote(name) + " (" + columns + (geometryDef == null ? "" : ", GDB_XMIN REAL, GDB_YMIN REAL, GDB_XMAX REAL, GDB_YMAX REAL") + ")");
                Execute("INSERT INTO GDB_Items (Name, DatasetType, ShapeType, ShapeFieldName, SRID) VALUES (@p0, @p1, @p2, @p3, @p4)", name, (int)type,
                    geometryDef == null ? null : (object)(int)geometryDef.GeometryType, shapeFieldName,
                    geometryDef == null || geometryDef.SpatialReference == null ? 0 : geometryDef.SpatialReference.FactoryCode);
                for (int i = 0; i < list.Count; i++)
                {
                    AddFieldRecord(name, i, list[i]);
                }
            });
        }

        internal void DeleteDataset(string name)
        {
            Atomic(() =>
            {
                Execute("DROP TABLE IF EXISTS " + Quote(name));
                Execute("DELETE FROM GDB_Fields WHERE ItemName = @p0", name);
                Execute("DELETE FROM GDB_Items WHERE Name = @p0 OR OriginClass = @p0 OR DestinationClass = @p0", name);
            });
        }

        internal IEnumRelationshipClass RelationshipClasses(string className, esriRelRole role)
        {
            string condition = role == esriRelRole.esriRelRoleOrigin ? "OriginClass = @p0"
                : role == esriRelRole.esriRelRoleDestination ? "DestinationClass = @p0" : "(OriginClass = @p0 OR DestinationClass = @p0)";
            return new EnumRelationshipClass(Query("SELECT " + ItemColumns + " FROM GDB_Items WHERE DatasetType = 11 AND " + condition + " ORDER BY ObjectClassID", className)
                .Select(i => (IRelationshipClass)new FgdbRelationshipClass(this, i)));
        }

        public IFeatureClass CreateFeatureClass(string name, IFields fields, UID clsid, UID extclsid, esriFeatureType featureType, string shapeFieldName, string configKeyword)
        {
            // The clsid, extclsid, featureType and configKeyword arguments are ignored here, as
            // they are in CreateTable, so every class is a plain one with default storage.
            // ArcObjects uses these arguments to choose the class behaviour, the feature type
            // (such as annotation) and the storage configuration.
            CreateDataset(name, fields, esriDatasetType.esriDTFeatureClass, fields.get_Field(fields.FindField(shapeFieldName)).GeometryDef, shapeFieldName);
            return (IFeatureClass)OpenDataset(name);
        }

        public ITable CreateTable(string name, IFields fields, UID clsid, UID extclsid, string configKeyword)
        {
            CreateDataset(name, fields, esriDatasetType.esriDTTable, null, null);
            return (ITable)OpenDataset(name);
        }

        public IRelationshipClass CreateRelationshipClass(string relClassName, IObjectClass originClass, IObjectClass destinationClass, string forwardLabel, string backwardLabel,
            esriRelCardinality cardinality, esriRelNotification notification, bool isComposite, bool isAttributed, IFields relAttrFields,
            string originPrimaryKey, string destPrimaryKey, string originForeignKey, string destForeignKey)
        {
            // Only the name, both classes, the cardinality and the origin keys are kept. The
            // labels, notification, composite and attributed settings, attribute fields and
            // destination keys are dropped. Unlike in ArcObjects, a composite class here deletes
            // no related objects, and an attributed one gets no table of its own.
            Execute("INSERT INTO GDB_Items (Name, DatasetType, OriginClass, DestinationClass, Cardinality, OriginPrimaryKey, OriginForeignKey) VALUES (@p0, 11, @p1, @p2, @p3, @p4, @p5)",
                relClassName, ((IDataset)originClass).Name, ((IDataset)destinationClass).Name, (int)cardinality, originPrimaryKey, originForeignKey);
            return (IRelationshipClass)OpenDataset(relClassName);
        }

        public IQueryDef CreateQueryDef()
        {
            return new FgdbQueryDef(this);
        }

        #endregion

        #region Domains

        public IDomain get_DomainByName(string domainName)
        {
            object[] d = Query("SELECT Name, Description, FieldType, SplitPolicy, MergePolicy FROM GDB_Domains WHERE Name = @p0", domainName).FirstOrDefault();
            if (d == null)
            {
                return null;
            }
            CodedValueDomainClass domain = new CodedValueDomainClass() { Name = (string)d[0], Description = d[1] as string, FieldType = (esriFieldType)Convert.ToInt32(d[2]),
                SplitPolicy = (esriSplitPolicyType)Convert.ToInt32(d[3]), MergePolicy = (esriMergePolicyType)Convert.ToInt32(d[4]) };
            foreach (object[] code in Query("SELECT Code, Name FROM GDB_CodedValues WHERE DomainName = @p0 ORDER BY rowid", domainName))
            {
                domain.AddCode(code[0], (string)code[1]);
            }
            return domain;
        }

        public int AddDomain(IDomain domain)
        {
            Atomic(() =>
            {
                Execute("INSERT INTO GDB_Domains VALUES (@p0, @p1, @p2, @p3, @p4)", domain.Name, domain.Description, (int)domain.FieldType, (int)domain.SplitPolicy, (int)domain.MergePolicy);
                // Only coded-value domains exist here: this cast fails on any other domain, such
                // as the range domains that ArcObjects also stores, and get_DomainByName always
                // builds a coded-value domain.
                foreach (KeyValuePair<object, string> code in ((CodedValueDomainClass)domain).Codes)
                {
                    Execute("INSERT INTO GDB_CodedValues VALUES (@p0, @p1, @p2)", domain.Name, code.Key, code.Value);
                }
            });
            return Convert.ToInt32(Scalar("SELECT rowid FROM GDB_Domains WHERE Name = @p0", domain.Name));
        }

        #endregion

        #region Transactions

        public void StartTransaction()
        {
            _transaction = _connection.BeginTransaction();
        }

        public void CommitTransaction()
        {
            _transaction.Commit();
            _transaction = null;
        }

        public void AbortTransaction()
        {
            _transaction.Rollback();
            _transaction = null;
        }

        #endregion
    }

    internal class FgdbWorkspaceName : IWorkspaceName, IName
    {
        private readonly string _pathName;

        internal FgdbWorkspaceName(string pathName)
        {
            _pathName = pathName;
        }

        public object Open()
        {
            return new FgdbWorkspace(_pathName);
        }
    }

    internal class FgdbDatasetName : IDatasetName, IName
    {
        private readonly FgdbWorkspace _workspace;

        internal FgdbDatasetName(FgdbWorkspace workspace, string name)
        {
            _workspace = workspace;
            Name = name;
        }

        public string Name { get; private set; }

        public object Open()
        {
            return _workspace.OpenDataset(Name);
        }
    }

    /// <summary>Enumerations are snapshots, so the items may be deleted while they are walked.</summary>
    internal class Snapshot<T> where T : class
    {
        private readonly List<T> _items;
        private int _next;

        internal Snapshot(IEnumerable<T> items)
        {
            _items = items.ToList();
        }

        public T Next()
        {
            return _next < _items.Count ? _items[_next++] : null;
        }
    }

    internal class EnumDataset : Snapshot<IDataset>, IEnumDataset
    {
        internal EnumDataset(IEnumerable<IDataset> items) : base(items) { }
    }

    internal class EnumDatasetName : Snapshot<IDatasetName>, IEnumDatasetName
    {
        internal EnumDatasetName(IEnumerable<IDatasetName> items) : base(items) { }
    }

    internal class EnumIndex : Snapshot<IIndex>, IEnumIndex
    {
        internal EnumIndex(IEnumerable<IIndex> items) : base(items) { }
    }

    internal class EnumRelationshipClass : Snapshot<IRelationshipClass>, IEnumRelationshipClass
    {
        internal EnumRelationshipClass(IEnumerable<IRelationshipClass> items) : base(items) { }
    }
}
