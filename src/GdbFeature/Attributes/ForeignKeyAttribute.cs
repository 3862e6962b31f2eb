/*
 * Marks a property as holding the key of a parent feature of the given type.
 * GetForeignKeyFieldName compares that type by equality to find the property to fill.
 */
using System;

namespace RALRARIX.GdbFeature.Attributes
{
    [AttributeUsage(AttributeTargets.Property)]    
    public class ForeignKeyAttribute : Attribute
    {
        public Type ParentVfrFeatureType { get; set; }
        public ForeignKeyAttribute(Type vfrFeatureType)
        {
            ParentVfrFeatureType = vfrFeatureType;
        }       
    }
}
