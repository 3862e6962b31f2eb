// Stand-in for ArcObjects (ESRI.ArcGIS.Geodatabase): enums and interfaces of workspaces, datasets, tables,
// cursors, rows and schema objects.
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Geometry;

namespace ESRI.ArcGIS.Geodatabase
{
    /// <summary>
    /// Only four ArcObjects dataset types, with their ArcObjects numbers; others such as feature
    /// datasets have no member here.
    /// </summary>
    public enum esriDatasetType
    {
        esriDTAny = 1,
        esriDTFeatureClass = 5,
        esriDTTable = 10,
        esriDTRelationshipClass = 11
    }

    public enum esriFieldType
    {
        esriFieldTypeSmallInteger = 0,
        esriFieldTypeInteger = 1,
        esriFieldTypeSingle = 2,
        esriFieldTypeDouble = 3,
        esriFieldTypeString = 4,
        esriFieldTypeDate = 5,
        esriFieldTypeOID = 6,
        esriFieldTypeGeometry = 7,
        esriFieldTypeBlob = 8
    }

    public enum esriSchemaLock
    {
        esriSharedSchemaLock = 1,
        esriExclusiveSchemaLock = 2
    }

    public enum esriFeatureType
    {
        esriFTSimple = 1
    }

    public enum esriRelCardinality
    {
        esriRelCardinalityOneToOne = 1,
        esriRelCardinalityOneToMany = 2,
        esriRelCardinalityManyToMany = 3
    }

    public enum esriRelNotification
    {
        esriRelNotificationNone = 1
    }

    public enum esriRelRole
    {
        esriRelRoleAny = 1,
        esriRelRoleOrigin = 2,
        esriRelRoleDestination = 3
    }

    public enum esriSpatialRelEnum
    {
        esriSpatialRelWithin = 7,
        esriSpatialRelContains = 8
    }

    public enum esriSplitPolicyType
    {
        esriSPTDefaultValue
    }

    public enum esriMergePolicyType
    {
        esriMPTDefaultValue
    }

    public interface IWorkspaceFactory
    {
        IWorkspaceName Create(string parentDirectory, string name, object connectionProperties, int hWnd);
        IWorkspace OpenFromFile(string fileName, int hWnd);
    }

    /// <summary>
    /// ArcObjects' IWorkspaceName carries PathName and other members; this one declares none, so a
    /// returned name can only be passed on, not read.
    /// </summary>
    public interface IWorkspaceName
    {
    }

    public interface IWorkspace
    {
        string PathName { get; }
        IEnumDatasetName get_DatasetNames(esriDatasetType datasetType);
        IEnumDataset get_Datasets(esriDatasetType datasetType);
    }

    public interface IWorkspace2
    {
        bool get_NameExists(esriDatasetType type, string name);
    }

    public interface IFeatureWorkspace
    {
        IFeatureClass CreateFeatureClass(string name, IFields fields, UID clsid, UID extclsid, esriFeatureType featureType, string shapeFieldName, string configKeyword);
        ITable CreateTable(string name, IFields fields, UID clsid, UID extclsid, string configKeyword);
        IRelationshipClass CreateRelationshipClass(string relClassName, IObjectClass originClass, IObjectClass destinationClass, string forwardLabel, string backwardLabel,
            esriRelCardinality cardinality, esriRelNotification notification, bool isComposite, bool isAttributed, IFields relAttrFields,
            string originPrimaryKey, string destPrimaryKey, string originForeignKey, string destForeignKey);
        IQueryDef CreateQueryDef();
    }

    public interface IWorkspaceDomains
    {
        IDomain get_DomainByName(string domainName);
        int AddDomain(IDomain domain);
    }

    public interface ITransactions
    {
        void StartTransaction();
        void CommitTransaction();
        void AbortTransaction();
    }

    public interface IDataset
    {
        string Name { get; }
        string BrowseName { get; }
        esriDatasetType Type { get; }
        IName FullName { get; }
        bool CanDelete();
        void Delete();
    }

    public interface IDatasetName
    {
        string Name { get; }
    }

    /// <summary>
    /// Unlike ArcObjects, declares no Reset, so an enumeration can't be restarted through this
    /// interface; the same holds for the other Next-only enumerators below.
    /// </summary>
    public interface IEnumDataset
    {
        IDataset Next();
    }

    public interface IEnumDatasetName
    {
        IDatasetName Next();
    }

    public interface IGeoDataset
    {
        ISpatialReference SpatialReference { get; }
    }

    public interface ITable
    {
        IFields Fields { get; }
        int FindField(string name);
        string OIDFieldName { get; }
        ICursor Search(IQueryFilter queryFilter, bool recycling);
        ICursor Update(IQueryFilter queryFilter, bool recycling);
        ICursor Insert(bool useBuffering);
        IRowBuffer CreateRowBuffer();
        int RowCount(IQueryFilter queryFilter);
        void DeleteSearchedRows(IQueryFilter queryFilter);
        IIndexes Indexes { get; }
        void AddIndex(IIndex index);
    }

    public interface IObjectClass
    {
        IFields Fields { get; }
        int FindField(string name);
        void AddField(IField field);
        int ObjectClassID { get; }
        /// <summary>The COM indexed property RelationshipClasses[role].</summary>
        IndexedProperty<esriRelRole, IEnumRelationshipClass> RelationshipClasses { get; }
    }

    public interface IFeatureClass : IObjectClass
    {
        esriGeometryType ShapeType { get; }
        string ShapeFieldName { get; }
        int FeatureCount(IQueryFilter queryFilter);
        IFeatureCursor Search(IQueryFilter filter, bool recycling);
        IFeatureCursor Insert(bool useBuffering);
        IFeatureBuffer CreateFeatureBuffer();
    }

    public interface IFeatureClassLoad
    {
        bool LoadOnlyMode { set; }
    }

    public interface IClassSchemaEdit3
    {
        void AlterAliasName(string name);
    }

    public interface ISchemaLock
    {
        void ChangeSchemaLock(esriSchemaLock schemaLock);
    }

    public interface IRowBuffer
    {
        IFields Fields { get; }
        object get_Value(int index);
        void set_Value(int index, object value);
    }

    /// <summary>
    /// ArcObjects' IRow adds OID, Store and Delete; here a row offers only the buffer members.
    /// </summary>
    public interface IRow : IRowBuffer
    {
    }

    /// <summary>
    /// No Shape property, unlike ArcObjects, so geometry on a feature or feature buffer is reached
    /// through get_Value and set_Value at the shape field's index.
    /// </summary>
    public interface IFeature : IRow
    {
    }

    public interface IFeatureBuffer : IRowBuffer
    {
    }

    /// <summary>
    /// No DeleteRow, which ArcObjects' ICursor has.
    /// </summary>
    public interface ICursor
    {
        IFields Fields { get; }
        int FindField(string name);
        IRow NextRow();
        void UpdateRow(IRow row);
        object InsertRow(IRowBuffer buffer);
        void Flush();
    }

    /// <summary>
    /// Lacks UpdateFeature and DeleteFeature of ArcObjects' IFeatureCursor.
    /// </summary>
    public interface IFeatureCursor
    {
        IFeature NextFeature();
        object InsertFeature(IFeatureBuffer buffer);
        void Flush();
    }

    public interface IQueryFilter
    {
        string WhereClause { get; set; }
        string SubFields { get; set; }
    }

    public interface ISpatialFilter : IQueryFilter
    {
        IGeometry Geometry { get; set; }
        string GeometryField { set; }
        esriSpatialRelEnum SpatialRel { get; set; }
    }

    public interface IQueryDef
    {
        string Tables { get; set; }
        string WhereClause { set; }
        string SubFields { set; }
        ICursor Evaluate();
    }

    public interface ITableSort
    {
        ITable Table { set; }
        IQueryFilter QueryFilter { set; }
        string Fields { set; }
        void set_Ascending(string field, bool value);
        void Sort(ITrackCancel trackCancel);
        ICursor Rows { get; }
    }

    public interface IField
    {
        string Name { get; }
        esriFieldType Type { get; }
        int Length { get; }
        bool IsNullable { get; }
        bool Required { get; }
        string AliasName { get; }
        IDomain Domain { get; }
        bool Editable { get; }
        IGeometryDef GeometryDef { get; }
    }

    /// <summary>Plain names (Name, Type, ...) as the project code writes them, not the interop's Name_2, Type_2, ...</summary>
    public interface IFieldEdit
    {
        string Name { set; }
        esriFieldType Type { get; set; }
        int Length { set; }
        bool IsNullable { set; }
        bool Required { set; }
        string AliasName { set; }
        IDomain Domain { set; }
    }

    public interface IFields
    {
        int FieldCount { get; }
        IField get_Field(int index);
        int FindField(string name);
    }

    public interface IFieldsEdit
    {
        int FieldCount_2 { set; }
        void set_Field(int index, IField field);
        void AddField(IField field);
    }

    /// <summary>
    /// Empty here; ArcObjects' version enumerates field errors with Next and Reset.
    /// </summary>
    public interface IEnumFieldError
    {
    }

    public interface IGeometryDef
    {
        esriGeometryType GeometryType { get; }
        ISpatialReference SpatialReference { get; }
    }

    public interface IGeometryDefEdit
    {
        esriGeometryType GeometryType { set; }
        void set_GridSize(int index, double size);
        ISpatialReference SpatialReference { set; }
    }

    public interface IIndex
    {
        IFields Fields { get; }
        bool IsAscending { get; }
        bool IsUnique { get; }
        string Name { get; }
    }

    public interface IIndexEdit
    {
        IFields Fields { set; }
        bool IsAscending { set; }
        bool IsUnique { set; }
        string Name { set; }
    }

    public interface IIndexes
    {
        IEnumIndex FindIndexesByFieldName(string fieldName);
    }

    public interface IEnumIndex
    {
        IIndex Next();
    }

    public interface IDomain
    {
        string Name { get; set; }
        string Description { get; set; }
        esriFieldType FieldType { get; set; }
        esriSplitPolicyType SplitPolicy { get; set; }
        esriMergePolicyType MergePolicy { get; set; }
    }

    /// <summary>
    /// Only AddCode; ArcObjects also lets callers read codes back (CodeCount, Value, Name).
    /// </summary>
    public interface ICodedValueDomain
    {
        void AddCode(object value, string name);
    }

    public interface IObjectClassDescription
    {
        IFields RequiredFields { get; }
        UID InstanceCLSID { get; }
        UID ClassExtensionCLSID { get; }
    }

    public interface IFeatureClassDescription
    {
        string ShapeFieldName { get; }
    }

    public interface IRelationshipClass
    {
        esriRelCardinality Cardinality { get; }
        IObjectClass OriginClass { get; }
        IObjectClass DestinationClass { get; }
        string OriginPrimaryKey { get; }
        string OriginForeignKey { get; }
    }

    public interface IEnumRelationshipClass
    {
        IRelationshipClass Next();
    }
}
