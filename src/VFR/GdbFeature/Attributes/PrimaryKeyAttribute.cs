/*
 * A marker with no data. GetPrimaryKeyFieldName returns the name of a property that carries it.
 */
using System;

namespace RALRARIX.VFR.GdbFeature.Attributes
{
    [AttributeUsage(AttributeTargets.Property)]
    public class PrimaryKeyAttribute: Attribute
    {
        public PrimaryKeyAttribute()
        {
        }
    }
}
