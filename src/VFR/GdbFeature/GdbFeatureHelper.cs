/*
 * Uses reflection to read the mapping attributes declared on feature classes and their public
 * properties: output and related datasets, geometry types, aliases, field definitions, primary and
 * foreign keys, and names and codes. Each method calls GetCustomAttributes again on every call,
 * with no shared state or caching, so the methods can be called in any order.
 * GetRelatedFeaturesForDataset joins the instance side (IGdbFeature.GetPrimaryKeyValue and
 * GetRelatedFeatures) with GetOutDatasetNames to keep only the children that map to one dataset.
 * When nothing matches, the methods return empty strings, empty lists or null instead of throwing.
 */
using RALRARIX.VFR.GdbFeature.Attributes;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace RALRARIX.VFR.GdbFeature
{
    public static class GdbFeatureHelper
    {
        /// <summary>
        /// Vrací seznam spřízněných prvků z daného seznamu prvků, které lze všechny uložit do zadané datové sady.
        /// </summary>
        /// <param name="features"></param>
        /// <param name="idsToRestrict"></param>
        /// <param name="datasetName"></param>
        /// <returns></returns>
        public static List<IGdbFeature> GetRelatedFeaturesForDataset(this List<IGdbFeature> features, List<long> idsToRestrict, string datasetName)
        {
            // Parents are filtered first. Then each remaining parent's GetRelatedFeatures is
            // called once, and a child is kept only if its runtime type declares an
            // OutDatasetAttribute for datasetName. Example: parent 1 has children [x in Parcela, y
            // in Ulice] and parent 2 has [z in Parcela]; with ids [2] and dataset "Parcela" the
            // result is [z].
            List<IGdbFeature> relatedFeatures = new List<IGdbFeature>();
            var filteredParentFeatures = features;
            // A null list means no restriction. An empty list removes every parent, so the result
            // is empty.
            if (idsToRestrict != null)
            {
                filteredParentFeatures = features.Where(feat => idsToRestrict.Contains(feat.GetPrimaryKeyValue())).ToList();
            }
            var listOfLists = filteredParentFeatures.Select(f => f.GetRelatedFeatures()).ToList();
            // Children keep the order of their parents. A child returned by two parents appears
            // twice in the result.
            relatedFeatures.AddRange(listOfLists.SelectMany(l => l.Where(f =>GetOutDatasetNames(f.GetType()).Contains(datasetName))));    
            return relatedFeatures;
        }

        /// <summary>
        ///  Vrací seznam výstupních sad dat pro prvek VFR.
        /// </summary>
        /// <param name="vfrFeatureType"></param>
        /// <returns></returns>
        public static List<string> GetOutDatasetNames(this Type vfrFeatureType)
        {
            // Returns one entry per OutDatasetAttribute, including those on base classes because
            // inherit is true. Duplicates are kept, and a type with no such attribute gives an
            // empty list.
            return vfrFeatureType.GetCustomAttributes(typeof(OutDatasetAttribute), true).Select(a => ((OutDatasetAttribute)a).DatasetName).ToList();
        }

        /// <summary>
        ///  Vrací seznam sad dat spřízněných prvků pro prvek VFR.
        /// </summary>
        /// <param name="vfrFeatureType"></param>
        /// <returns></returns>
        public static List<string> GetRelatedDatasetNames(this Type vfrFeatureType)
        {
            // Uses the same pattern as GetOutDatasetNames but reads RelatedDatasetAttribute, so it
            // lists datasets declared for related features, not the output datasets.
            return vfrFeatureType.GetCustomAttributes(typeof(RelatedDatasetAttribute), true).Select(a => ((RelatedDatasetAttribute)a).DatasetName).ToList();
        }

        /// <summary>
        /// Vrací typ geometrie výstupní datové sady.
        /// </summary>
        /// <param name="vfrFeatureType"></param>
        /// <param name="datasetName"></param>
        /// <returns></returns>
        public static Type GetDatasetGeometryType(Type vfrFeatureType, string datasetName)
        {
            Type geometryType = null;
            var datAtrs = vfrFeatureType.GetCustomAttributes(typeof(OutDatasetAttribute), true).Select(a => (OutDatasetAttribute)a).ToList();
            // The loop does not stop at the first match. If two attributes name the same dataset,
            // the last one reflection returns decides the result; with no match the result stays
            // null.
            foreach (var datasetAttribute in datAtrs)
            {
                if (datasetAttribute.DatasetName == datasetName)
                {
                    geometryType = datasetAttribute.GeometryType;
                }
            }
            return geometryType;
        }

        /// <summary>
        /// Vrací alias název datové sady.
        /// </summary>
        /// <param name="vfrFeatureType"></param>
        /// <param name="datasetName"></param>
        /// <returns></returns>
        public static string GetDatasetAliasName(Type vfrFeatureType, string datasetName)
        {
            // Returns an empty string when no attribute matches. A matching attribute whose
            // DatasetAliasName was never set returns null, because the constructor leaves that
            // property unassigned. As in GetDatasetGeometryType, the last match wins.
            string datasetAliasName = string.Empty;
            var datAtrs = vfrFeatureType.GetCustomAttributes(typeof(OutDatasetAttribute), true).Select(a => (OutDatasetAttribute)a).ToList();
            foreach (var datasetAttribute in datAtrs)
            {
                if (datasetAttribute.DatasetName == datasetName)
                {
                    datasetAliasName = datasetAttribute.DatasetAliasName;
                }
            }
            return datasetAliasName;
        }

        public static IList<FieldInfoAttribute> GetFieldsForDataset(Type featureType, string datasetName)
        {
            IList<FieldInfoAttribute> vfrDatasetFields = new List<FieldInfoAttribute>();
            // GetProperties with no flags lists only public properties, so attributes on
            // non-public properties are ignored. Because the attribute allows multiples, one
            // property may add several entries.
            var propertyInfos = featureType.GetProperties();

            foreach (var prop in propertyInfos)

            {
                var objs = prop.GetCustomAttributes(typeof(FieldInfoAttribute), true);
                foreach(var obj in objs)
                {
                    FieldInfoAttribute fieldInfo = (FieldInfoAttribute)obj;
                    // An attribute whose OutDatasetsNames lists the dataset twice is added twice.
                    // A null array makes this foreach throw.
                    foreach(string dsName in fieldInfo.OutDatasetsNames)
                    {
                        if (dsName == datasetName)
                            vfrDatasetFields.Add(fieldInfo);
                    }
                }
            }
            return vfrDatasetFields;
        }

        /// <summary>
        /// Unlike GetFieldsForDataset, this ignores datasets and matches FieldType by ordinal,
        /// case-sensitive equality, so "string" does not match "String". Each attribute is added at
        /// most once.
        /// </summary>
        public static IList<FieldInfoAttribute> GetFields(this Type featureType, string fieldType)
        {
            IList<FieldInfoAttribute> vfrFeatureFields = new List<FieldInfoAttribute>();
            var propertyInfos = featureType.GetProperties();

            foreach (var prop in propertyInfos)

            {
                var objs = prop.GetCustomAttributes(typeof(FieldInfoAttribute), true);
                foreach (var obj in objs)
                {
                    FieldInfoAttribute fieldInfo = (FieldInfoAttribute)obj;
                    if ((fieldInfo.FieldType == fieldType))
                    {
                        vfrFeatureFields.Add(fieldInfo);
                    }
                }
            }
            return vfrFeatureFields;
        }

        public static string GetPrimaryKeyFieldName(this Type featureType)
        {
            string primaryKeyFieldName = string.Empty;

            // Returns the C# property name, not a FieldInfoAttribute.Name, taken from the first
            // property reflection lists that carries PrimaryKeyAttribute. That attribute does not
            // allow multiples, so whenever it is present Count() == 1 holds.
            var primaryKeyProperty = featureType.GetProperties()
            .Where(p => p.GetCustomAttributes(typeof(PrimaryKeyAttribute), false).Count() == 1).FirstOrDefault();

            if (primaryKeyProperty != null)
            {
                primaryKeyFieldName = primaryKeyProperty.Name;
            }
            return primaryKeyFieldName;
        }

        public static string GetForeignKeyFieldName(this Type featureType, Type parentFeatureType)
        {
            var propertyInfos = featureType.GetProperties();
            string foreignKeyFieldName = string.Empty;
            bool foundKey = false;

            var foreigKeyProperties = propertyInfos
                       .Where(p => p.GetCustomAttributes(typeof(ForeignKeyAttribute), false).Count() > 0);

            // ParentVfrFeatureType is compared with ==, so an attribute that names a base class of
            // parentFeatureType does not match. The foundKey flag breaks out of both loops, so the
            // first matching property wins; with no match the result is an empty string.
            foreach (var keyProperty in foreigKeyProperties)
            {
                foreach (ForeignKeyAttribute keyatts in keyProperty.GetCustomAttributes(typeof(ForeignKeyAttribute), true))
                {
                    if (keyatts.ParentVfrFeatureType == parentFeatureType)
                    {
                        foreignKeyFieldName = keyProperty.Name;
                        foundKey = true;
                        break;
                    }                   
                }
                if (foundKey)
                    break;
            }
            return foreignKeyFieldName;
        }

        public static List<string> GetAllForeignKeyFieldNames(Type featureType)
        {
            var propertyInfos = featureType.GetProperties();
            var foreignKeyFieldNames = new List<string>();
           
            var foreigKeyProperties = propertyInfos
                       .Where(p => p.GetCustomAttributes(typeof(ForeignKeyAttribute), false).Count() > 0);

            // Adds one name per ForeignKeyAttribute. That attribute allows only one per property,
            // so each foreign-key property appears once, whichever parent it names.
            foreach (var keyProperty in foreigKeyProperties)
            {
                foreach (ForeignKeyAttribute keyatts in keyProperty.GetCustomAttributes(typeof(ForeignKeyAttribute), true))
                {
                 
                        foreignKeyFieldNames.Add(keyProperty.Name);      
                }
            }
            return foreignKeyFieldNames;
        }


        public static bool IsVfrRelatedFeature(Type vfrFeatureType)
        {
            // Because inherit is true, a subclass of a marked class also counts as related.
            if(vfrFeatureType.GetCustomAttributes(typeof(RelatedFeatureAttribute), true).ToList().Count > 0)
            {
                return true;
            }
            return false;
        }

        public static string GetFeatureName(this Type vfrFeatureType)
        {
            string featureName = string.Empty;
            var attributes = vfrFeatureType.GetCustomAttributes(typeof(FeatureNameAttribute), true).ToList();
            // FeatureNameAttribute allows a single instance, so the first element is the only one.
            // A missing attribute gives an empty string; an attribute built with a null name gives
            // null.
            if (attributes.Count > 0)
            {
                featureName = ((FeatureNameAttribute)attributes[0]).Name;
            }
            return featureName;
        }

        public static string GetFeatureCode(Type vfrFeatureType)
        {
            string featureCode = string.Empty;
            var attributes = vfrFeatureType.GetCustomAttributes(typeof(FeatureNameAttribute), true).ToList();
            // Performs the same lookup as GetFeatureName but returns Code instead of Name.
            if (attributes.Count > 0)
            {
                featureCode = ((FeatureNameAttribute)attributes[0]).Code;
            }
            return featureCode;
        }

        public static bool HasRelatedFeatures(this Type vfrFeatureType)
        {
            // Reads RelatedDatasetAttribute, not the RelatedFeatureAttribute that
            // IsVfrRelatedFeature checks, so the two results are independent of each other.
            var relSets = GetRelatedDatasetNames(vfrFeatureType);
            if (relSets.Count > 0)
            {
                return true;
            }
            return false;
        }
    }
}
