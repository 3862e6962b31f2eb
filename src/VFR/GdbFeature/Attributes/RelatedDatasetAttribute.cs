/*
 * Names a dataset for related features. A class that carries at least one of these makes
 * HasRelatedFeatures return true.
 */
using System;

namespace RALRARIX.VFR.GdbFeature.Attributes
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RelatedDatasetAttribute : Attribute
    {
        public string DatasetName { get; set; }
        public RelatedDatasetAttribute(string datasetName)
        {
            this.DatasetName = datasetName;
        }
    }
}
