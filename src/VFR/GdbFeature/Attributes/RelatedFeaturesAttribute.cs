/*
 * A property-level marker that carries no data and may be applied more than once.
 */
using System;

namespace RALRARIX.VFR.GdbFeature.Attributes
{
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = true)]
    public class RelatedFeaturesAttribute : Attribute
    {
        public RelatedFeaturesAttribute()
        {
        }
    }
}
