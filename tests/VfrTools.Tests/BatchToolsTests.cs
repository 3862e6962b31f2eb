/*
 * Runs the two batch tools end to end against a Python HTTP server that serves zipped VFR files
 * from a temporary folder. The class fixture starts the server once for all tests of the class,
 * and each test gets its own temporary folder holding an empty cil.gdb. A test first calls Serve
 * to choose what the server offers, then runs a tool through Run, which fills the parameters by
 * name, validates (no error allowed) and executes. The test then checks the GP messages and the
 * rows read back from the geodatabase. The validating and the executing tool may be different
 * instances, and validation can be done as the dialog does or as a script does.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geoprocessing;
using RALRARIX.Vfr2Esri;
using RALRARIX.VfrGpTools;
using Xunit;

namespace VfrTools.Tests
{
    // The batch tools against the download server stand-in (stubs/vdp) on the address the tests' vfrgp.config names.
    public class BatchToolsTests : IClassFixture<BatchToolsTests.VdpServer>, IDisposable
    {
        /// <summary>
        /// Used as an xUnit class fixture, so one instance, and one server process, serves every
        /// test of the class and is disposed after the last of them.
        /// </summary>
        public sealed class VdpServer : IDisposable
        {
            /// <summary>
            /// Both serve.py and make_files.py are taken from the vdp folder next to the test
            /// assembly.
            /// </summary>
            static readonly string Scripts = Path.Combine(Path.GetDirectoryName(typeof(VdpServer).Assembly.Location), "vdp");
            /// <summary>
            /// A fresh folder per fixture; the server serves whatever zips it holds, and Dispose
            /// deletes it.
            /// </summary>
            readonly string _folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "vdp-" + Guid.NewGuid())).FullName;
            readonly Process _server;

            public VdpServer()
            {
                // The port is fixed, so it has to stay the one in the download address the tests
                // are configured with.
                _server = Python("serve.py", $"\"{_folder}\" 18765");
                // serve.py prints its address once it listens; a port taken by another process ends it at once
                if (_server.StandardOutput.ReadLine() == null)
                    throw new InvalidOperationException("serve.py se nespustil na portu 18765.");
            }

            // Replaces the served files with the given VFR files zipped as the server names them.
            public void Serve(string obDate, params string[] files)
            {
                // Clears the previous test's zips so that the server offers only the files given
                // here.
                foreach (string zip in Directory.GetFiles(_folder))
                    File.Delete(zip);
                // A null obDate passes no --date option; otherwise, for example, "20261031"
                // becomes "--date 20261031 ", and its trailing space separates it from the folder
                // argument.
                string date = obDate == null ? "" : "--date " + obDate + " ";
                // Each path is quoted so that a path containing spaces stays a single argument.
                using (Process make = Python("make_files.py", date + $"\"{_folder}\" " + string.Join(" ", files.Select(f => $"\"{f}\""))))
                {
                    // Output is redirected, so it is drained before WaitForExit; a child that
                    // filled the pipe could otherwise block and never exit.
                    make.StandardOutput.ReadToEnd();
                    make.WaitForExit();
                    // A failing make_files.py fails the test before the tool runs.
                    Assert.Equal(0, make.ExitCode);
                }
            }

            /// <summary>
            /// UseShellExecute must be false for the redirection, and the redirected output is what
            /// the constructor's ReadLine and Serve's ReadToEnd read.
            /// </summary>
            static Process Python(string script, string args) =>
                Process.Start(new ProcessStartInfo("python3", $"\"{Path.Combine(Scripts, script)}\" {args}")
                    { UseShellExecute = false, RedirectStandardOutput = true });

            public void Dispose()
            {
                // serve.py runs until it is stopped, so it is killed; waiting for it to exit comes
                // before the folder it serves is deleted.
                _server.Kill();
                _server.WaitForExit();
                _server.Dispose();
                Directory.Delete(_folder, true);
            }
        }

        readonly VdpServer _vdp;
        /// <summary>
        /// xUnit creates a new instance for each test, so every test gets its own folder and
        /// geodatabase.
        /// </summary>
        readonly string _dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
        readonly string _gdb;

        public BatchToolsTests(VdpServer vdp)
        {
            _vdp = vdp;
            // The empty cil.gdb directory is the targetWorkspace handed to the tools.
            _gdb = Directory.CreateDirectory(Path.Combine(_dir, "cil.gdb")).FullName;
        }

        public void Dispose()
        {
            // A folder that cannot be deleted does not fail the test.
            try { Directory.Delete(_dir, true); } catch (IOException) { }
        }

        [Fact]
        public void BatchImportImportsTheServedObecReportsTheMissingOneAndSkipsAnImportedOne()
        {
            // This is the last day of the previous month: on 15 December 2026, for example, 1
            // December minus one day gives 30 November 2026. The served OB file carries that date,
            // and it is expected back in VFRMetadata.
            DateTime lastComplete = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1).AddDays(-1);
            _vdp.Serve(lastComplete.ToString("yyyyMMdd"), TestData.File("20261130_OB_500011_UKSH.xml"));
            string kody = Path.Combine(_dir, "obce.txt");
            // The list holds a heading line, a served code, a code the server lacks and the served
            // code again with spaces. The assertions below require that only 999999 is reported
            // and that the padded line counts as 500011.
            File.WriteAllLines(kody, new[] { "kody obci", "500011", "999999", " 500011 " });

            var messages = Run(new VfrBatchImportTool(), ("inputFile", kody), ("targetWorkspace", _gdb));

            // Errors are a heading message followed by one line per code that could not be
            // processed.
            Assert.Equal(new[] { "Nepodařilo se zpracovat následující obce:", "999999" }, Texts(messages, esriGPMessageType.esriGPMessageTypeError));
            // The repeated 500011 gives exactly one warning and no second import, which is why
            // there is one metadata row below.
            Assert.Single(Texts(messages, esriGPMessageType.esriGPMessageTypeWarning), w => w.StartsWith("Obec 500011 jiz v cilove geodatabazi"));
            Assert.Equal(new object[] { "OB_UKSH" }, Values("VFRMetadata", "TypSouboru"));
            Assert.Equal(new[] { lastComplete }, MetadataDates());
            // All 8 parcels of the OB file arrive.
            Assert.Equal(8, Values("Parcela", "Id").Count);
        }

        [Fact]
        public void BatchUpdateAppliesEachServedDayKeepsTheFilesAndThenSaysCurrent()
        {
            // The base state, dated 2026-11-30, is written directly through Vfr2EsriManager
            // without the tool or the server.
            ImportObec();
            // With no date given, the server offers the two daily change files that follow the
            // imported day.
            _vdp.Serve(null, TestData.File("20261201_ST_ZKSH.xml"), TestData.File("20261202_ST_ZKSH.xml"));
            string keep = Directory.CreateDirectory(Path.Combine(_dir, "xml")).FullName;
            // updateDate is in d.M.yyyy form; keepVfrFiles with folderForVfrFiles makes the tool
            // leave the downloaded XML files in keep.
            var args = new[] { ("targetWorkspace", _gdb), ("updateDate", "2.12.2026"), ("keepVfrFiles", "true"), ("folderForVfrFiles", keep) };

            var messages = Run(new VfrBatchUpdateTool(), args);

            Assert.Empty(Texts(messages, esriGPMessageType.esriGPMessageTypeError));
            // 41526701 ends with 3 flats, and street 771219 is renamed. The rename comes from the
            // 2 December file, because the failing run below applies 1 December yet keeps "Pod
            // Lesem".
            Assert.Equal(3, Convert.ToInt32(Values("StavebniObjekt", "PocetBytu", "Kod = 41526701").Single()));
            Assert.Equal("Lesní", Values("Ulice", "Nazev", "Kod = 771219").Single());
            // One metadata row per applied file, added after the import's row.
            Assert.Equal(new[] { new DateTime(2026, 11, 30), new DateTime(2026, 12, 1), new DateTime(2026, 12, 2) }, MetadataDates());
            Assert.Equal(new[] { "20261201_ST_ZKSH.xml", "20261202_ST_ZKSH.xml" }, Directory.GetFiles(keep).Select(Path.GetFileName).OrderBy(n => n));

            // spuštěná instance nemusí být ta, kterou dialog validoval
            var again = Run(new VfrBatchUpdateTool(), new VfrBatchUpdateTool(), true, args);

            // The second run finds nothing newer than 2.12.2026, warns, and adds no metadata row.
            Assert.Contains("Databaze je aktualni k zadanemu datu.", Texts(again, esriGPMessageType.esriGPMessageTypeWarning));
            Assert.Equal(3, MetadataDates().Count);
        }

        [Fact]
        public void BatchImportRunFromAScriptTakesTheGivenDate()
        {
            // The server dates the OB file 20261031, while the tool is given 15.11.2026; the
            // metadata must carry 2026-10-31.
            _vdp.Serve("20261031", TestData.File("20261130_OB_500011_UKSH.xml"));
            string kody = Path.Combine(_dir, "obce.txt");
            File.WriteAllLines(kody, new[] { "500011" });
            var tool = new VfrBatchImportTool();

            // updateValues false validates as a script does; the same instance validates and runs,
            // and scratchFolder is set explicitly.
            var messages = Run(tool, tool, false, ("inputFile", kody), ("targetWorkspace", _gdb), ("scratchFolder", _dir), ("updateDate", "15.11.2026"));

            Assert.Empty(Texts(messages, esriGPMessageType.esriGPMessageTypeError));
            Assert.Equal(new[] { new DateTime(2026, 10, 31) }, MetadataDates());
        }

        [Theory]
        [InlineData(false)] // 20261202 navazuje na 20261130 místo na 20261201
        [InlineData(true)]  // 20261201 na serveru chybí (3 pokusy o stažení, ~20 s)
        public void BatchUpdateStopsAtAChangeFileThatDoesNotFollowOn(bool firstDayMissing)
        {
            ImportObec();
            string day2 = TestData.File("20261202_ST_ZKSH.xml");
            // In this case the chain is broken inside the file: day 2's reference to its
            // predecessor is rewritten from 20261201 to 20261130. The copy is written to its own
            // folder under the original name, so the served name stays the same.
            if (!firstDayMissing)
            {
                string original = File.ReadAllText(day2);
                day2 = Path.Combine(Directory.CreateDirectory(Path.Combine(_dir, "upraveny")).FullName, "20261202_ST_ZKSH.xml");
                File.WriteAllText(day2, original.Replace(">20261201_ST_ZKSH.xml<", ">20261130_ST_ZKSH.xml<"));
            }
            // When firstDayMissing is true, only day 2 is served, so the download of 20261201
            // fails.
            _vdp.Serve(null, firstDayMissing ? new[] { day2 } : new[] { TestData.File("20261201_ST_ZKSH.xml"), day2 });

            var messages = Run(new VfrBatchUpdateTool(), ("targetWorkspace", _gdb), ("updateDate", "2.12.2026"));

            // Exactly one error is reported, and it is the message that the change file's date
            // does not follow on.
            Assert.StartsWith("Datum aktualizace změnového souboru nenavazuje", Assert.Single(Texts(messages, esriGPMessageType.esriGPMessageTypeError)));
            // The street keeps its name, so day 2 was not applied.
            Assert.Equal("Pod Lesem", Values("Ulice", "Nazev", "Kod = 771219").Single());
            // When day 1 was served, it is applied and recorded before the stop; otherwise only
            // the import's date is present.
            Assert.Equal(firstDayMissing ? new[] { new DateTime(2026, 11, 30) } : new[] { new DateTime(2026, 11, 30), new DateTime(2026, 12, 1) },
                MetadataDates());
        }

        void ImportObec() =>
            new Vfr2EsriManager(_gdb, VfrOperationTypeEnum.Import)
                .Execute(TestData.File("20261130_OB_500011_UKSH.xml"), new DateTime(2026, 11, 30), false, false, false, false, "");

        // As the tool dialog: fills the parameters, validates (no error allowed), then runs the tool; returns its messages.
        List<IGPMessage> Run(IGPFunction2 tool, params (string Name, string Value)[] args) => Run(tool, tool, true, args);

        // The validator validates as the dialog (updateValues) or as a script, the tool runs.
        List<IGPMessage> Run(IGPFunction2 validator, IGPFunction2 tool, bool updateValues, params (string Name, string Value)[] args)
        {
            // The scratch workspace is set to the test folder, as the host sets it.
            IGPEnvironmentManager env = new GPEnvironmentManagerClass();
            env.FindEnvironment("scratchWorkspace").Value.SetAsText(_dir);
            IGPUtilities utilities = new GPUtilitiesClass();
            // The executing tool's parameter array is also the one the validator receives, so
            // validation reads and may update the same values that Execute later reads.
            IArray values = tool.ParameterInfo;
            // Arguments are matched to parameters by name. An argument with no matching parameter
            // is silently ignored, and a name given twice ends with its last value.
            for (int i = 0; i < values.Count; i++)
                foreach (var arg in args.Where(a => a.Name == ((GPParameterClass)values.get_Element(i)).Name))
                    utilities.UnpackGPValue(values.get_Element(i)).SetAsText(arg.Value);
            // Any error message from validation fails the test before Execute runs.
            Assert.Empty(Texts(All(validator.Validate(values, updateValues, env)), esriGPMessageType.esriGPMessageTypeError));
            var messages = new GPMessagesClass();
            // Execute is given no cancel tracker.
            tool.Execute(values, null, env, messages);
            return All(messages);
        }

        /// <summary>
        /// Copies the messages by index, from 0 to Count - 1, into a list.
        /// </summary>
        static List<IGPMessage> All(IGPMessages messages) => Enumerable.Range(0, messages.Count).Select(messages.GetMessage).ToList();

        static List<string> Texts(List<IGPMessage> messages, esriGPMessageType type) =>
            messages.Where(m => m.Type == type).Select(m => m.Description).ToList();

        /// <summary>
        /// An empty where clause reads every row of the table.
        /// </summary>
        List<object> Values(string table, string field, string where = "") => TestData.Values(_gdb, table, field, where);

        /// <summary>
        /// The dates are sorted ascending so that tests can compare them against ordered arrays.
        /// </summary>
        List<DateTime> MetadataDates() => Values("VFRMetadata", "Datum").Select(Convert.ToDateTime).OrderBy(d => d).ToList();
    }
}
