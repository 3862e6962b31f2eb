/*
 * Flags a class as a related feature; IsVfrRelatedFeature only checks whether this attribute is
 * present.
 */
using System;

namespace RALRARIX.GdbFeature.Attributes
{
    [AttributeUsage(AttributeTargets.Class)]
    public class RelatedFeatureAttribute : Attribute
    {
        public RelatedFeatureAttribute()
        {
        }
    }
}
