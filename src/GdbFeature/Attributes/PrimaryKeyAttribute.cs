/*
 * Marks the property whose value GetPrimaryKeyValue reads and converts to a long key.
 */
using System;

namespace RALRARIX.GdbFeature.Attributes
{
    [AttributeUsage(AttributeTargets.Property)]    
    public class PrimaryKeyAttribute : Attribute
    {
        public PrimaryKeyAttribute()
        {
        }
    }
}
