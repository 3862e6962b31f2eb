/*
 * Marks a list property whose items BaseFeature.GetRelatedFeatures collects and stamps with the
 * parent's primary key.
 */
using System;

namespace RALRARIX.GdbFeature.Attributes
{
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = true)]
    public class RelatedFeaturesAttribute : Attribute
    {
        public RelatedFeaturesAttribute()
        {
        }
    }
}
