/*
 * Field type names as strings; WriteSkipLogFeature's FieldInfo attributes write the same literals
 * (String, Double, Date) directly.
 */
namespace RALRARIX.VFR.GdbFeature.Consts
{
    public static class GdbFieldType
    {
        public const string ShortInt = "ShortInt";
        public const string LongInt = "LongInt";
        public const string Double = "Double";
        public const string String = "String";
        public const string Date = "Date";
        public const string Geometry = "Geometry";
    }
}
