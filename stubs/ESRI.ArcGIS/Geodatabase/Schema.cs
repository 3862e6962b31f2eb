// Stand-in for ArcObjects (ESRI.ArcGIS.Geodatabase): schema objects - fields, geometry definitions, the field
// checker, object/feature class descriptions, indexes and coded value domains.
using System;
using System.Collections.Generic;
using System.Linq;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Geometry;

namespace ESRI.ArcGIS.Geodatabase
{
    public class FieldClass : IField, IFieldEdit
    {
        private string _aliasName;

        public string Name { get; set; }
        public esriFieldType Type { get; set; }
        public int Length { get; set; }
        public bool IsNullable { get; set; } = true;
        public bool Required { get; set; }
        public string AliasName { get { return _aliasName ?? Name; } set { _aliasName = value; } }
        public IDomain Domain { get; set; }
        public bool Editable { get { return Type != esriFieldType.esriFieldTypeOID; } }
        public IGeometryDef GeometryDef { get; internal set; }

        internal FieldClass Renamed(string name)
        {
            FieldClass copy = (FieldClass)MemberwiseClone();
            copy.Name = name;
            return copy;
        }
    }

    public class FieldsClass : IFields, IFieldsEdit
    {
        internal readonly List<IField> List = new List<IField>();

        public int FieldCount { get { return List.Count; } }

        public int FieldCount_2
        {
            set
            {
                while (List.Count < value) List.Add(null);
                List.RemoveRange(value, List.Count - value);
            }
        }

        public IField get_Field(int index)
        {
            return List[index];
        }

        /// <summary>Index of the field, names compared case-insensitively; -1 when there is none.</summary>
        public int FindField(string name)
        {
            return List.FindIndex(f => f != null && string.Equals(f.Name, name, StringComparison.OrdinalIgnoreCase));
        }

        public void set_Field(int index, IField field)
        {
            List[index] = field;
        }

        public void AddField(IField field)
        {
            List.Add(field);
        }
    }

    internal class GeometryDefClass : IGeometryDef, IGeometryDefEdit
    {
        public esriGeometryType GeometryType { get; set; }
        public ISpatialReference SpatialReference { get; set; }

        /// <summary>A file geodatabase sizes its spatial index grids itself; nothing to keep.</summary>
        public void set_GridSize(int index, double size)
        {
        }
    }

    /// <summary>
    /// Validates field names for a file geodatabase: letters, digits and '_', starting with a letter, at most 64
    /// characters, no SQL keyword, no duplicate. Invalid names are fixed in the returned fields and reported.
    /// </summary>
    public class FieldCheckerClass
    {
        private static readonly string[] Keywords = { "ADD", "ALTER", "AND", "AS", "ASC", "BETWEEN", "BY", "COLUMN", "CREATE", "DELETE", "DESC", "DROP",
            "EXISTS", "FOR", "FROM", "GROUP", "IN", "INSERT", "INTO", "IS", "LIKE", "NOT", "NULL", "OR", "ORDER", "SELECT", "SET", "TABLE", "UPDATE", "VALUES", "WHERE" };

        /// <summary>
        /// Validate never reads this workspace and applies the same fixed keyword list and
        /// character rules to any target, whereas the ArcObjects field checker takes its reserved
        /// words and invalid characters from the workspace set here.
        /// </summary>
        public IWorkspace ValidateWorkspace { get; set; }

        public void Validate(IFields fields, out IEnumFieldError error, out IFields fixedFields)
        {
            FieldsClass result = new FieldsClass();
            List<string> errors = new List<string>();
            for (int i = 0; i < fields.FieldCount; i++)
            {
                IField field = fields.get_Field(i);
                string name = new string(field.Name.Select(c => char.IsLetterOrDigit(c) || c == '_' ? c : '_').ToArray());
                name = char.IsLetter(name.FirstOrDefault()) ? name : "F" + name;
                name = Keywords.Contains(name.ToUpperInvariant()) ? name + "_" : name;
                name = name.Length > 64 ? name.Substring(0, 64) : name;
                if (name != field.Name)
                {
                    errors.Add(string.Format("Invalid field name {0}, fixed to {1}.", field.Name, name));
                }
                if (result.FindField(name) != -1)
                {
                    errors.Add(string.Format("Duplicate field name {0}.", name));
                }
                result.AddField(name == field.Name ? field : ((FieldClass)field).Renamed(name));
            }
            error = errors.Count == 0 ? null : new EnumFieldError(errors);
            fixedFields = result;
        }
    }

    internal class EnumFieldError : IEnumFieldError
    {
        internal readonly List<string> Errors;

        internal EnumFieldError(List<string> errors)
        {
            Errors = errors;
        }
    }

    public class ObjectClassDescriptionClass : IObjectClassDescription
    {
        /// <summary>A new collection with the OBJECTID field.</summary>
        public virtual IFields RequiredFields
        {
            get
            {
                FieldsClass fields = new FieldsClass();
                fields.AddField(new FieldClass() { Name = "OBJECTID", Type = esriFieldType.esriFieldTypeOID, IsNullable = false, Required = true });
                return fields;
            }
        }

        public virtual UID InstanceCLSID { get { return new UIDClass() { Value = "esriGeoDatabase.Object" }; } }

        public UID ClassExtensionCLSID { get { return null; } }
    }

    public class FeatureClassDescriptionClass : ObjectClassDescriptionClass, IFeatureClassDescription
    {
        public string ShapeFieldName { get { return "SHAPE"; } }

        /// <summary>A new collection with the OBJECTID and SHAPE fields (a polygon shape until its geometry definition is edited).</summary>
        public override IFields RequiredFields
        {
            get
            {
                IFields fields = base.RequiredFields;
                ((IFieldsEdit)fields).AddField(new FieldClass() { Name = ShapeFieldName, Type = esriFieldType.esriFieldTypeGeometry, Required = true,
                    GeometryDef = new GeometryDefClass() { GeometryType = esriGeometryType.esriGeometryPolygon } });
                return fields;
            }
        }

        public override UID InstanceCLSID { get { return new UIDClass() { Value = "esriGeoDatabase.Feature" }; } }
    }

    public class IndexClass : IIndex, IIndexEdit
    {
        public IFields Fields { get; set; }
        public bool IsAscending { get; set; } = true;
        public bool IsUnique { get; set; }
        public string Name { get; set; }
    }

    public class CodedValueDomainClass : ICodedValueDomain, IDomain
    {
        internal readonly List<KeyValuePair<object, string>> Codes = new List<KeyValuePair<object, string>>();

        public string Name { get; set; }
        public string Description { get; set; }
        public esriFieldType FieldType { get; set; }
        public esriSplitPolicyType SplitPolicy { get; set; }
        public esriMergePolicyType MergePolicy { get; set; }

        public void AddCode(object value, string name)
        {
            Codes.Add(new KeyValuePair<object, string>(value, name));
        }
    }
}
