// Stand-in for ArcGIS Desktop's geoprocessor: does ArcGIS's part in running a GP tool of the plug-in and no more.
// It opens the tool through the plug-in's function factory, fills its parameters from name=value arguments as the
// tool dialog would (a parameter the tool disabled takes no value), validates, and runs the tool with a cancel
// tracker / step progressor, printing the GP messages as they come. Exit code 1 when an error was reported.
// Usage: mono GpHost.exe <ToolName> name=value ... [scratchWorkspace=<dir>]
using System;
using System.IO;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geoprocessing;
using RALRARIX.VfrGpTools;

namespace GpHost
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            IGPFunctionFactory factory = new VfrToolsFactory();
            if (args.Length == 0)
            {
                Console.WriteLine("Použití: mono GpHost.exe <nástroj> parametr=hodnota ... [scratchWorkspace=<adresář>]");
                Console.WriteLine("Nástroje ({0}):", factory.Alias);
                IEnumGPName names = factory.GetFunctionNames();
                for (IGPName name = names.Next(); name != null; name = names.Next())
                    Console.WriteLine("  {0} ({1}): {2}", name.Name, name.DisplayName, name.Description);
                return 1;
            }

            IGPFunction tool = factory.GetFunction(args[0]);
            if (tool == null)
            {
                Console.WriteLine("Nástroj {0} není k dispozici.", args[0]);
                return 1;
            }

            IGPEnvironmentManager env = new GPEnvironmentManagerClass();
            string scratch = Directory.GetCurrentDirectory();
            foreach (string arg in args)
                if (arg.StartsWith("scratchWorkspace="))
                    scratch = arg.Substring("scratchWorkspace=".Length);
            env.FindEnvironment("scratchWorkspace").Value.SetAsText(scratch);

            // as the tool dialog: the tool validates when opened and after every value typed in
            IGPUtilities utilities = new GPUtilitiesClass();
            IArray values = tool.ParameterInfo;
            IGPMessages messages = tool.Validate(values, true, env);
            for (int a = 1; a < args.Length; a++)
            {
                int eq = args[a].IndexOf('=');
                string name = eq < 0 ? args[a] : args[a].Substring(0, eq);
                if (name == "scratchWorkspace")
                    continue;
                GPParameterClass param = null;
                for (int i = 0; i < values.Count; i++)
                    if (((GPParameterClass)values.get_Element(i)).Name == name)
                        param = (GPParameterClass)values.get_Element(i);
                if (eq < 0 || param == null)
                {
                    Console.WriteLine("Nástroj {0} nemá parametr {1} (zadejte jej jako název=hodnota).", tool.Name, name);
                    return 1;
                }
                if (!param.Enabled)
                {
                    Console.WriteLine("Parametr {0} je zakázán a nepřijímá hodnotu.", name);
                    return 1;
                }
                utilities.UnpackGPValue(param).SetAsText(args[a].Substring(eq + 1));
                messages = tool.Validate(values, true, env);
            }

            bool error = false;
            for (int i = 0; i < messages.Count; i++)
                error |= Print(messages.GetMessage(i), ((GPParameterClass)values.get_Element(i)).Name + ": ");
            if (error)
                return 1;

            Console.WriteLine("Spouští se {0}...", tool.DisplayName);
            var gpMessages = new GPMessagesClass();
            gpMessages.MessageAdded += message => error |= Print(message, "");
            tool.Execute(values, new CancelTracker(), env, gpMessages);
            Console.WriteLine(error ? "{0} skončil s chybou." : "{0} úspěšně dokončen.", tool.DisplayName);
            return error ? 1 : 0;
        }

        /// <summary>Prints a GP message as ArcGIS's results window shows it; true for an error.</summary>
        private static bool Print(IGPMessage message, string prefix)
        {
            switch (message.Type)
            {
                case esriGPMessageType.esriGPMessageTypeEmpty:
                    return false;
                case esriGPMessageType.esriGPMessageTypeInformative:
                    Console.WriteLine(prefix + message.Description);
                    return false;
                case esriGPMessageType.esriGPMessageTypeWarning:
                    Console.WriteLine("WARNING {0:000000}: {1}{2}", message.ErrorCode, prefix, message.Description);
                    return false;
                default:
                    Console.WriteLine("ERROR {0:000000}: {1}{2}", message.ErrorCode, prefix, message.Description);
                    return true;
            }
        }
    }

    /// <summary>The geoprocessor's progress dialog: never cancels, prints the progressor's messages.</summary>
    internal class CancelTracker : ITrackCancel, IStepProgressor
    {
        public bool Continue()
        {
            return true;
        }

        public string Message
        {
            set { Console.WriteLine(value); }
        }

        public void Hide()
        {
        }
    }
}
