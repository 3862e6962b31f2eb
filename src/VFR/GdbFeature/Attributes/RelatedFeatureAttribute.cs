/*
 * A class marker with no data. IsVfrRelatedFeature tests for it, including instances inherited
 * from a base class.
 */
using System;

namespace RALRARIX.VFR.GdbFeature.Attributes
{
    [AttributeUsage(AttributeTargets.Class)]
    public class RelatedFeatureAttribute : Attribute
    {
        public RelatedFeatureAttribute()
        {
        }
    }
}
