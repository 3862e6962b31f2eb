/*
 * Names a dataset in which a feature class has related records. Any such attribute makes
 * HasRelatedFeatures return true.
 */
using System;

namespace RALRARIX.GdbFeature.Attributes
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RelatedDatasetAttribute : Attribute
    {
        public string DatasetName { get; set; }
        public RelatedDatasetAttribute(string datasetName)
        {
            DatasetName = datasetName;
        }
    }
}
