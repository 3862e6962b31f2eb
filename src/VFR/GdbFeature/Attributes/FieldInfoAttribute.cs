/*
 * Describes one output field of a property: which datasets receive it, its type string, name, and
 * optional length, alias, domain and nullability. One property may carry several of these.
 */
using System;

namespace RALRARIX.VFR.GdbFeature.Attributes
{
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = true)]
    public class FieldInfoAttribute : Attribute
    {
        public string[] OutDatasetsNames { get; set; }
        public string FieldType { get; set; }
        public string Name { get; set; }
        public int Length { get; set; }
        public string Alias { get; set; }
        public string DomainName { get; set; }
        public bool IsNullable { get; set; }

        public FieldInfoAttribute(string[] outDatasetNames, string fieldType, string name) 
        {
            OutDatasetsNames = outDatasetNames;
            FieldType = fieldType;
            Name = name;
            // Fields default to nullable unless an attribute usage sets IsNullable to false.
            IsNullable = true;
        }
    }
}
