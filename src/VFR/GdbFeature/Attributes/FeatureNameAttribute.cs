/*
 * A class-level attribute that holds one display name and one code per feature class.
 * GdbFeatureHelper.GetFeatureName and GetFeatureCode read these values back.
 */
using System;

namespace RALRARIX.VFR.GdbFeature.Attributes
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public class FeatureNameAttribute : Attribute
    {
        public string Name { get; set; }

        public string Code { get; set; }

        public FeatureNameAttribute(string name, string code)
        {
            Name = name;
            Code = code;
        }
    }
}
