// Stand-in for ArcObjects (ESRI.ArcGIS.Geodatabase): rows, row buffers and cursors of the file geodatabase
// stand-in, and the conversion of field values to and from their SQLite form. Values come back typed after the
// field (short, int, float, double, string, DateTime, geometry); NULL comes back as DBNull.
using System;
using System.Collections.Generic;
using System.Globalization;
using ESRI.ArcGIS.Geometry;
using Microsoft.Data.Sqlite;

namespace ESRI.ArcGIS.Geodatabase
{
    internal class FgdbRow : IRow, IFeature, IFeatureBuffer
    {
        internal readonly FieldsClass RowFields;
        internal readonly object[] Values;

        internal FgdbRow(FieldsClass fields, object[] values)
        {
            RowFields = fields;
            Values = values;
        }

        public IFields Fields { get { return RowFields; } }

        public object get_Value(int index)
        {
            return Values[index];
        }

        /// <summary>
        /// Stores the value as given, with no check against the field; a value of a type the field
        /// cannot take fails only when the row is written through FieldValues.ToDb, whereas
        /// ArcObjects raises the error at this call.
        /// </summary>
        public void set_Value(int index, object value)
        {
            Values[index] = value;
        }
    }

    /// <summary>
    /// A search cursor reads its rows as they are asked for (and lets go of the statement at the end or when
    /// disposed); an update cursor reads them all at once; an insert cursor writes each row it gets.
    /// </summary>
    internal class FgdbCursor : ICursor, IFeatureCursor, IDisposable
    {
        private readonly FgdbTable _table;
        private FieldsClass _fields;
        private readonly Func<object, bool> _predicate;
        private SqliteCommand _command;
        private SqliteDataReader _reader;
        private readonly Queue<FgdbRow> _rows;

        internal FgdbCursor(FgdbTable table)
        {
            _table = table;
            _fields = table.TableFields;
        }

        internal FgdbCursor(FgdbWorkspace workspace, FgdbTable table, FieldsClass fields, string sql, List<object> args, Func<object, bool> predicate, bool readAll)
        {
            _table = table;
            _predicate = predicate;
            _command = workspace.Command(sql, args);
            _reader = _command.ExecuteReader();
            _fields = fields;
            if (_fields == null)
            {
                _fields = new FieldsClass();
                for (int i = 0; i < _reader.FieldCount; i++)
                {
                    _fields.AddField(new FieldClass() { Name = _reader.GetName(i), Type = esriFieldType.esriFieldTypeBlob });
                }
            }
            if (readAll)
            {
                _rows = new Queue<FgdbRow>();
                for (FgdbRow row = Read(); row != null; row = Read())
                {
                    _rows.Enqueue(row);
                }
            }
        }

        public IFields Fields { get { return _fields; } }

        public int FindField(string name)
        {
            return _fields.FindField(name);
        }

        private FgdbRow Read()
        {
            while (_reader != null && _reader.Read())
            {
                if (_predicate != null && !_predicate(_reader.GetValue(_fields.FieldCount)))
                {
                    continue;
                }
                object[] values = new object[_fields.FieldCount];
                for (int i = 0; i < values.Length; i++)
                {
                    values[i] = FieldValues.FromDb(_fields.get_Field(i), _reader.GetValue(i));
                }
                return new FgdbRow(_fields, values);
            }
            Dispose();
            return null;
        }

        public IRow NextRow()
        {
            return _rows != null ? (_rows.Count > 0 ? _rows.Dequeue() : null) : Read();
        }

        public IFeature NextFeature()
        {
            return (IFeature)NextRow();
        }

        public void UpdateRow(IRow row)
        {
            _table.UpdateRow((FgdbRow)row);
        }

        public object InsertRow(IRowBuffer buffer)
        {
            return _table.InsertRow((FgdbRow)buffer);
        }

        public object InsertFeature(IFeatureBuffer buffer)
        {
            return _table.InsertRow((FgdbRow)buffer);
        }

        public void Flush()
        {
        }

        public void Dispose()
        {
            if (_reader != null)
            {
                _reader.Dispose();
                _command.Dispose();
                _reader = null;
            }
        }
    }

    internal static class FieldValues
    {
        private const string DateFormat = "yyyy-MM-dd HH:mm:ss.FFFFFFF";

        /// <summary>The SQLite value for a field; fails, as a geodatabase does, on a value the field cannot hold.</summary>
        internal static object ToDb(IField field, object value)
        {
            if (value == null || value is DBNull)
            {
                return DBNull.Value;
            }
            switch (field.Type)
            {
                case esriFieldType.esriFieldTypeSmallInteger:
                    return Convert.ToInt16(value, CultureInfo.InvariantCulture);
                case esriFieldType.esriFieldTypeInteger:
                    return Convert.ToInt32(value, CultureInfo.InvariantCulture);
                case esriFieldType.esriFieldTypeSingle:
                    return Convert.ToSingle(value, CultureInfo.InvariantCulture);
                case esriFieldType.esriFieldTypeDouble:
                    return Convert.ToDouble(value, CultureInfo.InvariantCulture);
                case esriFieldType.esriFieldTypeString:
                    string text = Convert.ToString(value, CultureInfo.InvariantCulture);
                    if (field.Length > 0 && text.Length > field.Length)
                    {
                        throw new ArgumentException(string.Format("The value is longer than the field {0} allows ({1}).", field.Name, field.Length));
                    }
                    return text;
                case esriFieldType.esriFieldTypeDate:
                    return Convert.ToDateTime(value, CultureInfo.InvariantCulture).ToString(DateFormat, CultureInfo.InvariantCulture);
                case esriFieldType.esriFieldTypeGeometry:
                    IGeometry geometry = (IGeometry)value;
                    if (geometry.GeometryType != field.GeometryDef.GeometryType)
                    {
                        throw new ArgumentException(string.Format("The geometry type {0} does not match the shape field {1} ({2}).", geometry.GeometryType, field.Name, field.GeometryDef.GeometryType));
                    }
                    return GeometryBlob.Write(geometry);
                default:
                    return value;
            }
        }

        internal static object FromDb(IField field, object value)
        {
            if (value is DBNull)
            {
                return value;
            }
            switch (field.Type)
            {
                case esriFieldType.esriFieldTypeSmallInteger:
                    return Convert.ToInt16(value);
                case esriFieldType.esriFieldTypeInteger:
                case esriFieldType.esriFieldTypeOID:
                    return Convert.ToInt32(value);
                case esriFieldType.esriFieldTypeSingle:
                    return Convert.ToSingle(value);
                case esriFieldType.esriFieldTypeDouble:
                    return Convert.ToDouble(value);
                case esriFieldType.esriFieldTypeString:
                    return Convert.ToString(value, CultureInfo.InvariantCulture);
                case esriFieldType.esriFieldTypeDate:
                    return DateTime.Parse((string)value, CultureInfo.InvariantCulture);
                case esriFieldType.esriFieldTypeGeometry:
                    return GeometryBlob.Read((byte[])value, field.GeometryDef.SpatialReference);
                default:
                    return value;
            }
        }
    }
}
