/*
 * Exercises the VFR geoprocessing tools end to end against a file geodatabase in a temp folder
 * that is new for each test instance, so runs never share data. Imports go either through
 * GpHost.Program.Main with console output captured, or by filling a tool's ParameterInfo with Fill
 * and calling Validate and Execute directly. Results are then read back through TestData queries.
 * In the update test the order matters: an import must land first, so the change file has a
 * baseline to apply to and a date to be compared against.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geoprocessing;
using RALRARIX.InstallUtils;
using RALRARIX.VfrGpTools;
using RALRARIX.VfrGpTools.Tools;
using Xunit;

namespace VfrTools.Tests
{
    public class GpToolsTests : IDisposable
    {
        /// <summary>
        /// Sample file resolved through TestData.File; after an import the tests expect its
        /// metadata row to carry TypSouboru OB_UKSH and Datum 2026-11-30.
        /// </summary>
        const string Ob = "20261130_OB_500011_UKSH.xml";
        /// <summary>
        /// A new GUID per test instance keeps repeated or parallel runs apart; the "N" format gives
        /// 32 hex digits without hyphens.
        /// </summary>
        readonly string _dir = Path.Combine(Path.GetTempPath(), "gptools-" + Guid.NewGuid().ToString("N"));
        readonly string _gdb;
        /// <summary>
        /// One environment manager is passed to every Validate and Execute call; the constructor
        /// points its scratchWorkspace at _dir.
        /// </summary>
        readonly IGPEnvironmentManager _env = new GPEnvironmentManagerClass();

        public GpToolsTests()
        {
            _gdb = Path.Combine(_dir, "cil.gdb");
            // CreateDirectory also creates missing parents, so _dir exists after this line for the
            // scratch workspace and for input files the tests write.
            Directory.CreateDirectory(_gdb);
            _env.FindEnvironment("scratchWorkspace").Value.SetAsText(_dir);
        }

        public void Dispose()
        {
            // Cleanup is best effort: an IOException is swallowed, so a leftover lock never turns
            // a passing test into a failure.
            try { Directory.Delete(_dir, true); } catch (IOException) { }
        }

        // The program's start as ArcGIS runs it: factory, ParameterInfo, Validate after each value, Execute.
        (int code, string output) RunGpHost(string input)
        {
            // Console output is redirected so the host's error codes and texts can be asserted;
            // the finally block restores the original writer even if Main throws.
            TextWriter console = Console.Out;
            var output = new StringWriter();
            Console.SetOut(output);
            try
            {
                // The tool name comes first, followed by name=value pairs; the tests read exit
                // code 0 as success and 1 as a refused import.
                int code = GpHost.Program.Main(new[] { "VfrImportTool", "inputXmlFile=" + input, "targetWorkspace=" + _gdb, "scratchWorkspace=" + _dir });
                return (code, output.ToString());
            }
            finally
            {
                Console.SetOut(console);
            }
        }

        /// <summary>
        /// Shortcut bound to this test's geodatabase; the default empty where clause selects every
        /// row.
        /// </summary>
        List<object> Values(string table, string field, string where = "") => TestData.Values(_gdb, table, field, where);

        /// <summary>
        /// Sets parameters by position: texts[i] goes into the i-th element of ParameterInfo, so
        /// the order must follow the tool's parameter list. Parameters beyond texts.Length keep
        /// their defaults, and the same array is then given to Validate and Execute.
        /// </summary>
        static IArray Fill(IGPFunction tool, params string[] texts)
        {
            IArray values = tool.ParameterInfo;
            var utilities = new GPUtilitiesClass();
            for (int i = 0; i < texts.Length; i++)
                utilities.UnpackGPValue(values.get_Element(i)).SetAsText(texts[i]);
            return values;
        }

        /// <summary>
        /// Keeps only error descriptions and drops warnings and informative messages, so
        /// Assert.Empty on the result means that no error was reported.
        /// </summary>
        static List<string> Errors(IGPMessages messages) =>
            Enumerable.Range(0, messages.Count).Select(messages.GetMessage)
                .Where(m => m.Type == esriGPMessageType.esriGPMessageTypeError).Select(m => m.Description).ToList();

        [Fact]
        public void ImportThroughTheStartLeavesFeaturesAndRefusesTheSameObecAgain()
        {
            var (code, output) = RunGpHost(TestData.File(Ob));

            // The captured output is the failure message, so a non-zero code shows what the host
            // printed.
            Assert.True(code == 0, output);
            Assert.Equal(8, Values("Parcela", "Id").Count);
            Assert.Equal(4, Values("StavebniObjekt", "Kod").Count);
            Assert.Equal(new object[] { "OB_UKSH" }, Values("VFRMetadata", "TypSouboru"));
            Assert.Equal(new object[] { new DateTime(2026, 11, 30) }, Values("VFRMetadata", "Datum"));

            (code, output) = RunGpHost(TestData.File(Ob));

            // A second run of the same file must be refused with code 1 and error 009999, and
            // VFRMetadata must still hold only the first run's row, so nothing was written.
            Assert.Equal(1, code);
            Assert.Contains("ERROR 009999", output);
            Assert.Contains("jiz obsahuje obec 500011!", output);
            Assert.Single(Values("VFRMetadata", "Datum"));
        }

        /// <summary>
        /// Each case gives the input kind, the target kind, the index of the parameter whose
        /// message must be set (0 is the input file, 1 the workspace), and the expected type and
        /// text. Every other message must stay empty.
        /// </summary>
        [Theory]
        [InlineData("missing", "gdb", 0, esriGPMessageType.esriGPMessageTypeError, "neexistuje!")]
        [InlineData("txt", "gdb", 0, esriGPMessageType.esriGPMessageTypeWarning, "nemá příponu XML")]
        [InlineData("nonvfr", "gdb", 0, esriGPMessageType.esriGPMessageTypeError, "Nepodařilo se zjistit typ souboru Vfr")]
        [InlineData("zksh", "gdb", 0, esriGPMessageType.esriGPMessageTypeError, "Soubor typu ST_ZKSH není nástrojem podporován. Podporované soubory: OB_UKSH, ST_UKSH, ST_UVOH.")]
        [InlineData("version", "gdb", 0, esriGPMessageType.esriGPMessageTypeError, "zadejte prosím VFR soubor verze 2.1.")]
        [InlineData("ob", "dir", 1, esriGPMessageType.esriGPMessageTypeError, "neni geodatabaze!")]
        [InlineData("ob", "sde", 1, esriGPMessageType.esriGPMessageTypeError, "licencni urovni ArcGIS Desktop for Basic")]
        public void ImportToolValidationFlagsTheWrongParameter(string input, string target, int index, esriGPMessageType type, string text)
        {
            // The default path points into _dir; the txt, nonvfr and version cases write a file
            // there, while missing leaves it absent.
            string file = Path.Combine(_dir, Ob);
            string sample = File.ReadAllText(TestData.File(Ob));
            switch (input)
            {
                case "ob": file = TestData.File(Ob); break;
                case "zksh": file = TestData.File("20261201_ST_ZKSH.xml"); break;
                // Same content with a .txt extension, which must give only a warning.
                case "txt": File.WriteAllText(file = Path.ChangeExtension(file, ".txt"), sample); break;
                case "nonvfr": File.WriteAllText(file, "<?xml version=\"1.0\"?><kml><Document/></kml>"); break;
                // Only the VerzeVFR element changes, so the version check is the one that fails.
                case "version": File.WriteAllText(file, sample.Replace("<vf:VerzeVFR>2.1<", "<vf:VerzeVFR>3.1<")); break;
            }
            // gdb gives the test geodatabase, dir a plain folder, and anything else an .sde path
            // under _dir.
            string workspace = target == "gdb" ? _gdb : target == "dir" ? _dir : Path.Combine(_dir, "server.sde");
            var tool = new VfrImportTool();
            IArray values = Fill(tool, file, workspace);

            // The second argument is updateValues; true validates as an interactive dialog would.
            IGPMessages messages = tool.Validate(values, true, _env);

            Assert.Equal(type, messages.GetMessage(index).Type);
            Assert.Contains(text, messages.GetMessage(index).Description);
            Assert.All(Enumerable.Range(0, messages.Count).Where(i => i != index),
                i => Assert.Equal(esriGPMessageType.esriGPMessageTypeEmpty, messages.GetMessage(i).Type));
        }

        [Fact]
        public void UpdateToolAppliesAChangeFileAndRefusesOneNotNewerThanTheGdb()
        {
            // The import must succeed first; the change file is applied on top of it.
            Assert.Equal(0, RunGpHost(TestData.File(Ob)).code);
            // jako ze skriptu, bez aktualizace hodnot: kontrolují se zadané hodnoty
            Assert.Contains(Errors(new VfrUpdateTool().Validate(Fill(new VfrUpdateTool(), Path.Combine(_dir, "chybi.xml"), _gdb), false, _env)), e => e.EndsWith("neexistuje!"));
            var tool = new VfrUpdateTool();
            IArray values = Fill(tool, TestData.File("20261201_ST_ZKSH.xml"), _gdb);
            Assert.Empty(Errors(tool.Validate(values, true, _env)));
            var messages = new GPMessagesClass();

            tool.Execute(values, null, _env, messages);

            Assert.Empty(Errors(messages));
            // After the change, building 41526705 and address point 27015005 are gone, building
            // 41526707 exists, and metadata gains a second row dated 2026-12-01.
            Assert.Empty(Values("StavebniObjekt", "Kod", "Kod = 41526705"));
            Assert.Empty(Values("AdresniMisto", "Kod", "Kod = 27015005"));
            Assert.Single(Values("StavebniObjekt", "Kod", "Kod = 41526707"));
            Assert.Equal(new object[] { new DateTime(2026, 11, 30), new DateTime(2026, 12, 1) }, Values("VFRMetadata", "Datum").OrderBy(d => d));

            // Executing the same change file again must fail, because it is not newer than the
            // geodatabase; the refusal comes from Execute itself, on an instance that never ran
            // Validate.
            messages = new GPMessagesClass();
            new VfrUpdateTool().Execute(values, null, _env, messages); // instance, která hodnoty nevalidovala

            Assert.Contains(Errors(messages), e => e.StartsWith("Změnový soubor obsahuje změny staršího data"));
            // Still two metadata rows: the refused run added none.
            Assert.Equal(2, Values("VFRMetadata", "Datum").Count);
        }

        [Fact]
        public void ImportToolRunFromAScriptTakesTheGivenSkipInvalidFeatures()
        {
            string file = Path.Combine(_dir, Ob);
            // DruhPozemkuKod 5 becomes 40000 in the copy, which makes one parcel invalid.
            File.WriteAllText(file, File.ReadAllText(TestData.File(Ob)).Replace("<pai:DruhPozemkuKod>5<", "<pai:DruhPozemkuKod>40000<"));
            var tool = new VfrImportTool();
            // The third parameter gets "true"; Execute then skips the bad parcel instead of
            // failing, which leaves 7 of the 8 parcels.
            IArray values = Fill(tool, file, _gdb, "true");
            // Validate with false, as from a script, must keep the given value rather than reset
            // it.
            Assert.Empty(Errors(tool.Validate(values, false, _env)));
            var messages = new GPMessagesClass();

            tool.Execute(values, null, _env, messages);

            Assert.Empty(Errors(messages));
            Assert.Equal(7, Values("Parcela", "Id").Count);
        }

        [Fact]
        public void BasicLicenceOffersOnlyTheImportToolWithoutFts()
        {
            var factory = new VfrToolsFactory();
            IEnumGPName names = factory.GetFunctionNames();
            var offered = new List<string>();
            // The enumeration ends when Next returns null.
            for (IGPName name = names.Next(); name != null; name = names.Next())
                offered.Add(name.Name);

            // Only the import tool is listed, and GetFunction returns null for the other three
            // names.
            Assert.Equal(new[] { "VfrImportTool" }, offered);
            Assert.Null(factory.GetFunction("VfrUpdateTool"));
            Assert.Null(factory.GetFunction("VfrBatchImportTool"));
            Assert.Null(factory.GetFunction("VfrBatchUpdateTool"));
            IGPFunction tool = factory.GetFunction("VfrImportTool");
            IArray values = tool.ParameterInfo;
            tool.Validate(values, true, _env);
            // After Validate, parameter 3 must be disabled; the test name ties this to full-text
            // fields under the basic licence.
            Assert.False(((GPParameterClass)values.get_Element(3)).Enabled);
        }

        [Fact]
        public void ProcessHelperReportsTheErrorOutputOfAFailingProcess()
        {
            // The shell writes "chyba" to standard error and exits with code 3.
            var process = new Process { StartInfo = new ProcessStartInfo("/bin/sh", "-c \"echo chyba >&2; exit 3\"") };

            // Run with a timeout of 20000 must throw a plain Exception whose message carries the
            // standard error text.
            var error = Assert.Throws<Exception>(() => new ProcessHelper(process).Run(20000));

            Assert.Contains("chyba", error.Message);
        }
    }
}
