using System;

namespace RALRARIX.VFR.GdbFeature.Attributes
{
    /// <summary>
    /// Atribut umožňující nastavit pro vlastní třídy reprezentující
    /// jednotlivé prvky datového modelu VFR následující informace:
    /// výstupní feature class, do které bude prvek exportován
    /// typ geometrie exportovaného prvku
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class OutDatasetAttribute : Attribute
    {
        public Type GeometryType { get; set; }
        public string DatasetName { get; set; }
        public string DatasetAliasName { get; set; }
        /// <summary>
        /// Repeatable, so one class can be exported to several datasets, each with its own geometry
        /// type. DatasetAliasName stays null unless set by name.
        /// </summary>
        public OutDatasetAttribute(string datasetName, Type gmlGeometryType)
        {
            this.DatasetName = datasetName;
            this.GeometryType = gmlGeometryType;
        }
    }
}
