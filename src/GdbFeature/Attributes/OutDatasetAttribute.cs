/*
 * Declares a dataset that a feature class is written to, with the geometry type used there. A
 * class may declare several, and the helper looks them up by exact dataset name.
 */
using System;

namespace RALRARIX.GdbFeature.Attributes
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class OutDatasetAttribute : Attribute
    {        
        public Type GeometryType { get; set; }
        public string DatasetName { get; set; }
        /// <summary>
        /// The constructor does not set this, so GetDatasetAliasName returns null for a matching
        /// dataset unless the usage sets it.
        /// </summary>
        public string DatasetAliasName { get; set; }
        public OutDatasetAttribute(string datasetName, Type gmlGeometryType)
        {
            DatasetName = datasetName;
            GeometryType = gmlGeometryType;            
        }
    }
}
