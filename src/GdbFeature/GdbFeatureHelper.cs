/*
 * Reads attributes on feature classes and their properties by reflection. From them it works out
 * which output datasets a class writes to, with what geometry type, alias and fields, which
 * property is the primary key or a foreign key to a given parent type, and the class's name and
 * code. GetRelatedFeaturesForDataset also works on feature instances: it asks each one for its
 * child features, which sets their foreign keys, and keeps only the children whose class writes to
 * the requested dataset. Every lookup reflects anew and holds no state, and returns an empty
 * string, empty list or null when nothing matches.
 */
using RALRARIX.GdbFeature.Attributes;
using System;
using System.Collections.Generic;
using System.Linq;

namespace RALRARIX.GdbFeature
{
    public static class GdbFeatureHelper 
    {
        #region Features

        public static List<IGdbFeature> GetRelatedFeaturesForDataset(List<IGdbFeature> features, List<long> idsToRestrict, string datasetName)
        {
            var relatedFeatures = new List<IGdbFeature>();

            // A null id list means no restriction, while a non-null but empty list keeps no
            // features. With ids [5] and features keyed 5 and 7, only the children of feature 5
            // are returned.
            var featuresToConsider = features;
            if (idsToRestrict != null)
                featuresToConsider = features.Where(feat => idsToRestrict.Contains(feat.GetPrimaryKeyValue())).ToList();

            // Calling GetRelatedFeatures on each parent also writes the parent's primary key into
            // each child's foreign key property.
            var listsColl = featuresToConsider.Select(f => f.GetRelatedFeatures());

            // Keeps a child only when its own class carries an OutDataset attribute with exactly
            // this dataset name.
            relatedFeatures.AddRange(listsColl.SelectMany(l => l.Where(f => GetOutDatasetNames(f.GetType()).Contains(datasetName))));

            return relatedFeatures;
        }

        public static List<string> GetOutDatasetNames(Type vfrFeatureType)
        {
            // Inherited attributes are included, so a subclass also reports the datasets declared
            // on its base classes.
            return vfrFeatureType.GetCustomAttributes(typeof(OutDatasetAttribute), true).Select(a => ((OutDatasetAttribute)a).DatasetName).ToList();
        }

        public static List<string> GetRelatedDatasetNames(Type vfrFeatureType)
        {
            return vfrFeatureType.GetCustomAttributes(typeof(RelatedDatasetAttribute), true).Select(a => ((RelatedDatasetAttribute)a).DatasetName).ToList();
        }

        public static Type GetDatasetGeometryType(Type vfrFeatureType, string datasetName)
        {
            Type geometryType = null;
            var attrs = vfrFeatureType.GetCustomAttributes(typeof(OutDatasetAttribute), true).Select(a => (OutDatasetAttribute)a).ToList();
            // The loop does not stop at a match, so when two OutDataset attributes share the name,
            // the later one in reflection order wins. No match leaves null.
            foreach (var attr in attrs)
            {
                if (attr.DatasetName == datasetName)
                    geometryType = attr.GeometryType;
            }

            return geometryType;
        }

        public static string GetDatasetAliasName(Type vfrFeatureType, string datasetName)
        {
            // Returns an empty string when no dataset matches, but null when one matches and its
            // alias was never set.
            string aliasName = string.Empty;
            var attrs = vfrFeatureType.GetCustomAttributes(typeof(OutDatasetAttribute), true).Select(a => (OutDatasetAttribute)a).ToList();
            foreach (var attr in attrs)
            {
                if (attr.DatasetName == datasetName)
                    aliasName = attr.DatasetAliasName;
            }

            return aliasName;
        }

        public static IList<FieldInfoAttribute> GetFieldsForDataset(Type featureType, string datasetName)
        {
            IList<FieldInfoAttribute> fields = new List<FieldInfoAttribute>();

            // Only public properties are searched, and one property may contribute several
            // attributes, one per dataset definition.
            foreach (var prop in featureType.GetProperties())
            {
                foreach (var attr in prop.GetCustomAttributes(typeof(FieldInfoAttribute), true))
                {
                    // An attribute is added once for each equal entry, so a name repeated in
                    // OutDatasetsNames adds it more than once.
                    foreach(var dn in ((FieldInfoAttribute)attr).OutDatasetsNames)
                    {
                        if (dn == datasetName)
                            fields.Add((FieldInfoAttribute)attr);
                    }
                }
            }

            return fields;
        }


        /// <summary>
        /// Collects the field attributes whose FieldType equals the given string exactly, such as
        /// FieldTypeNames.GEOMETRY, whatever datasets those attributes list.
        /// </summary>
        public static IList<FieldInfoAttribute> GetFields(Type featureType, string fieldType)
        {
            IList<FieldInfoAttribute> fields = new List<FieldInfoAttribute>();

            foreach (var prop in featureType.GetProperties())
            {
                foreach (var attr in prop.GetCustomAttributes(typeof(FieldInfoAttribute), true))
                {                  
                    if (((FieldInfoAttribute)attr).FieldType == fieldType)
                        fields.Add((FieldInfoAttribute)attr);
                }
            }

            return fields;
        }

        /// <summary>
        /// gets name of primary key field for a feature object
        /// </summary>
        /// <param name="featureType"></param>
        /// <returns></returns>
        public static string GetPrimaryKeyFieldName(Type featureType)
        {
            string fieldName = string.Empty;
            // Takes the first public property, in reflection order, that has exactly one
            // PrimaryKey attribute declared on it; inherited attributes are not counted. An empty
            // result makes later lookups by that name find no property.
            var prop = featureType.GetProperties().FirstOrDefault(p => p.GetCustomAttributes(typeof(PrimaryKeyAttribute), false).Count()==1);
            if (prop != null)
                fieldName = prop.Name;

            return fieldName;
        }

        /// <summary>
        /// gets key name that is linked to parent feature key
        /// </summary>
        /// <param name="featureType"></param>
        /// <param name="parentFeatureType"></param>
        /// <returns></returns>
        public static string GetForeignKeyFieldName(Type featureType, Type parentFeatureType)
        {
            string fieldName = string.Empty;

            // The outer break is needed because the inner break only leaves the attribute loop.
            // The first property linked to the parent type wins, and no match yields an empty
            // string.
            bool found = false;
            var foreignKeyProps = featureType.GetProperties().Where(p => p.GetCustomAttributes(typeof(ForeignKeyAttribute), false).Count() > 0);
            foreach(var fkProp in foreignKeyProps)
            {
                foreach(var attr in fkProp.GetCustomAttributes(typeof(ForeignKeyAttribute), true))
                {
                    if (((ForeignKeyAttribute)attr).ParentVfrFeatureType == parentFeatureType)
                    {
                        fieldName = fkProp.Name;
                        found = true;
                        break;
                    }
                }

                if (found)
                    break;
            }
            
            return fieldName;
        }

        public static List<string> GetAllForeignKeyFieldNames(Type featureType)
        {
            var fieldNames = new List<string>();

            var foreignKeyProps = featureType.GetProperties().Where(p => p.GetCustomAttributes(typeof(ForeignKeyAttribute), false).Count() > 0);
            foreach (var fkProp in foreignKeyProps)
            {
                // A name is added once per ForeignKey attribute on the property, whichever parent
                // type that attribute points to.
                foreach (var attr in fkProp.GetCustomAttributes(typeof(ForeignKeyAttribute), true))
                {
                    fieldNames.Add(fkProp.Name);
                }
            }

            return fieldNames;
        }

        public static bool IsVfrRelatedFeature(Type vfrFeatureType)
        {
            // Inherited attributes count, so a subclass of a flagged class is also treated as a
            // related feature.
            if(vfrFeatureType.GetCustomAttributes(typeof(RelatedFeatureAttribute), true).ToList().Count > 0)
                return true;

            return false;
        }

        public static string GetFeatureName(Type vfrFeatureType)
        {
            string name = string.Empty;
            // Only the first attribute is read, and a class without one yields an empty name.
            var attributes = vfrFeatureType.GetCustomAttributes(typeof(FeatureNameAttribute), true).ToList();
            if (attributes.Count > 0)
                name = ((FeatureNameAttribute)attributes[0]).Name;

            return name;
        }

        public static string GetFeatureCode(Type vfrFeatureType)
        {
            string code = string.Empty;
            var attributes = vfrFeatureType.GetCustomAttributes(typeof(FeatureNameAttribute), true).ToList();
            if (attributes.Count > 0)
                code = ((FeatureNameAttribute)attributes[0]).Code;

            return code;
        }

        public static bool HasRelatedFeatures(Type vfrFeatureType)
        {
            // True when at least one RelatedDataset attribute, declared or inherited, is present.
            return GetRelatedDatasetNames(vfrFeatureType).Count > 0 ? true : false;
        }
        #endregion
    }
}
