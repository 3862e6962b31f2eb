/*
 * Type-name strings for fields. GetFields compares FieldInfoAttribute.FieldType against a given
 * string exactly, so spelling and casing matter.
 */
using System;

namespace RALRARIX.VFR.GdbFeature.Names
{
    public static class FieldTypeNames
    {
        public const string SHORTINT = "ShortInt";
        public const string LONGINT = "LongInt";
        public const string FLOAT = "Float";
        public const string DOUBLE = "Double";
        public const string STRING = "String";
        public const string DATE = "Date";
        public const string GEOMETRY = "Geometry";
    }
}
