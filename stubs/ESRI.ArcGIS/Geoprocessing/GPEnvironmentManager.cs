// Stand-in for ArcObjects (ESRI.ArcGIS.Geoprocessing, the environment manager a host hands to the tools).
// It knows the environment the tools read, scratchWorkspace (a workspace value, empty until the host sets it:
// FindEnvironment("scratchWorkspace").Value.SetAsText(path)).
using System;
using System.Collections.Generic;
using ESRI.ArcGIS.Geodatabase;

namespace ESRI.ArcGIS.Geoprocessing
{
    public class GPEnvironmentClass : IGPEnvironment
    {
        public string Name { get; set; }
        public IGPValue Value { get; set; }
    }

    public class GPEnvironmentManagerClass : IGPEnvironmentManager
    {
        private readonly Dictionary<string, IGPEnvironment> _environments = new Dictionary<string, IGPEnvironment>(StringComparer.OrdinalIgnoreCase)
        {
            { "scratchWorkspace", new GPEnvironmentClass { Name = "scratchWorkspace", Value = new DEWorkspaceClass() } }
        };

        public IGPEnvironment FindEnvironment(string name)
        {
            IGPEnvironment environment;
            return _environments.TryGetValue(name, out environment) ? environment : null;
        }
    }
}
