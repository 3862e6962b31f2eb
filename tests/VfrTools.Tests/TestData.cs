/*
 * Reads rows back from a file geodatabase for assertions. File locates sample data in the data
 * folder next to the test assembly, and Dataset opens the geodatabase and looks up a dataset by
 * name. Rows and Values walk a table with an optional where clause.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ESRI.ArcGIS.DataSourcesGDB;
using ESRI.ArcGIS.Geodatabase;
using RALRARIX.DotNet2Esri.Helpers;

namespace VfrTools.Tests
{
    static class TestData
    {
        public static string File(string name) =>
            Path.Combine(Path.GetDirectoryName(typeof(TestData).Assembly.Location), "data", name);

        public static IDataset Dataset(string gdb, string name) =>
            EsriWorkspaceHelper.GetDatasetByName(new FileGDBWorkspaceFactoryClass().OpenFromFile(gdb, 0), name);

        public static List<IRow> Rows(string gdb, string dataset, string where = "") =>
            Rows(gdb, dataset, new QueryFilter { WhereClause = where });

        public static List<IRow> Rows(string gdb, string dataset, IQueryFilter filter)
        {
            var rows = new List<IRow>();
            // The false argument asks for a non-recycling cursor, so each IRow kept in the list
            // stays a distinct object after the next NextRow call.
            ICursor cursor = ((ITable)Dataset(gdb, dataset)).Search(filter, false);
            for (IRow row = cursor.NextRow(); row != null; row = cursor.NextRow())
                rows.Add(row);
            return rows;
        }

        /// <summary>
        /// The field is looked up by name on each call.
        /// </summary>
        public static object Value(IRow row, string field) => row.get_Value(row.Fields.FindField(field));

        public static List<object> Values(string gdb, string dataset, string field, string where = "") =>
            Rows(gdb, dataset, where).Select(row => Value(row, field)).ToList();
    }
}
