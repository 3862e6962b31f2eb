/*
 * Marks a property as a key that points at a parent feature class. GetForeignKeyFieldName matches
 * that Type exactly.
 */
using System;

namespace RALRARIX.VFR.GdbFeature.Attributes
{
    [AttributeUsage(AttributeTargets.Property)]
    public class ForeignKeyAttribute : Attribute
    {
        public Type ParentVfrFeatureType { get; set; }
        public ForeignKeyAttribute(Type vfrFeatureType)
        {
            this.ParentVfrFeatureType = vfrFeatureType;
        }
    }
}
