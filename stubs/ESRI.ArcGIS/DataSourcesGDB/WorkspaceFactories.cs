// Stand-in for ArcObjects (ESRI.ArcGIS.DataSourcesGDB): workspace factories. File geodatabases are folders *.gdb
// (see FgdbWorkspace); enterprise geodatabases (.sde connection files) need a database server, which this stand-in has not.
using System;
using System.IO;
using ESRI.ArcGIS.Geodatabase;

namespace ESRI.ArcGIS.DataSourcesGDB
{
    public class FileGDBWorkspaceFactoryClass : IWorkspaceFactory
    {
        /// <summary>Makes the folder {parentDirectory}/{name}.gdb; the database in it is made when the workspace is first opened.</summary>
        public IWorkspaceName Create(string parentDirectory, string name, object connectionProperties, int hWnd)
        {
            string path = Path.Combine(parentDirectory, name.EndsWith(".gdb", StringComparison.OrdinalIgnoreCase) ? name : name + ".gdb");
            Directory.CreateDirectory(path);
            return new FgdbWorkspaceName(path);
        }

        public IWorkspace OpenFromFile(string fileName, int hWnd)
        {
            return new FgdbWorkspace(fileName);
        }
    }

    public class SdeWorkspaceFactoryClass : IWorkspaceFactory
    {
        private const string Message = "Enterprise geodatabases (.sde) are not supported by this ArcObjects stand-in; use a file geodatabase (.gdb).";

        public IWorkspaceName Create(string parentDirectory, string name, object connectionProperties, int hWnd)
        {
            throw new NotSupportedException(Message);
        }

        public IWorkspace OpenFromFile(string fileName, int hWnd)
        {
            throw new NotSupportedException(Message);
        }
    }
}
