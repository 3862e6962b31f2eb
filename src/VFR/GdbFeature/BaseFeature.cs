/*
 * Gives feature classes a reflection-based implementation of the feature contract. Values are read
 * and written through public properties named like the fields, the key comes from the property
 * marked as primary key, and child features come from list properties marked as related.
 * Collecting the children also copies this feature's key into each child's foreign key property,
 * which links each child to its parent.
 */
using RALRARIX.VFR.GdbFeature.Attributes;
using System;
using System.Collections.Generic;
using System.Linq;

namespace RALRARIX.VFR.GdbFeature
{
    public abstract class BaseFeature : IGdbFeature
    {
        /// <summary>
        /// Returns null both for a missing property and for a property whose value is null.
        /// </summary>
        public object GetFieldValue(string fieldName)
        {
            object value = null;
            var prop = GetType().GetProperty(fieldName);
            if (prop != null)
                value = prop.GetValue(this, null);
            return value;
        }

        /// <summary>
        /// A name with no matching property is ignored without error.
        /// </summary>
        public void SetFieldValue(string fieldName, object fieldValue)
        {
            var prop = GetType().GetProperty(fieldName);
            if (prop != null)
                prop.SetValue(this, fieldValue, null);
        }

        /// <summary>
        /// Falls back to -1 when there is no primary key property or its value is null. Otherwise
        /// Convert.ToInt64 turns, for example, an int 12 into 12L.
        /// </summary>
        public long GetPrimaryKeyValue()
        {
            object primaryKeyValue = GetFieldValue(GdbFeatureHelper.GetPrimaryKeyFieldName(this.GetType()));
            if (primaryKeyValue != null)
                return Convert.ToInt64(primaryKeyValue);
            else
                return -1;
        }

        /// <summary>
        /// Each marked property must hold an IList, and items are collected in property order, then
        /// list order.
        /// </summary>
        public List<IGdbFeature> GetRelatedFeatures()
        {
            var relatedFeatures = new List<IGdbFeature>();
            var relationProperties = GetType().GetProperties().Where(prop => Attribute.IsDefined(prop, typeof(RelatedFeaturesAttribute)));
            foreach(var prop in relationProperties)
            {                
                foreach(var feature in (System.Collections.IList)prop.GetValue(this, null))
                {
                    var featureItem = feature as IGdbFeature;

                    if (featureItem != null)
                    {
                        // The child's foreign key is found by this feature's type. If the child
                        // has no ForeignKey attribute pointing to that type, the empty name
                        // matches no property and nothing is set.
                        object parentKey = GetFieldValue(GdbFeatureHelper.GetPrimaryKeyFieldName(this.GetType()));
                        if (parentKey != null)
                            featureItem.SetFieldValue(GdbFeatureHelper.GetForeignKeyFieldName(featureItem.GetType(), this.GetType()),
                            parentKey);
                    }
                        
                    relatedFeatures.Add(featureItem);
                }
            }

            return relatedFeatures;
        }
    }
}
