/*
 * Tests Vfr2EsriManager directly, without the geoprocessing layer, against a geodatabase in a temp
 * folder that is new for each test instance. Run builds a manager for an import or an update and
 * executes a sample file whose date comes from its name. The tests then read the geodatabase back
 * through TestData and check counts, shapes, related tables, metadata rows and computed full-text
 * fields. Spatial queries are used to check curved geometry. Several tests chain runs: a state or
 * obec import first, then change files in date order.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using ESRI.ArcGIS.DataSourcesGDB;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using RALRARIX.DotNet2Esri.Helpers;
using RALRARIX.Vfr2Esri;
using RALRARIX.Vfr2Esri.FtsFields;
using Xunit;
using static VfrTools.Tests.TestData;

namespace VfrTools.Tests
{
    public class Vfr2EsriTests : IDisposable
    {
        /// <summary>
        /// File names start with yyyyMMdd, which DateOf turns into the date given to Execute; ZKSH1
        /// must be applied before ZKSH2.
        /// </summary>
        const string OB = "20261130_OB_500011_UKSH.xml", ZKSH1 = "20261201_ST_ZKSH.xml", ZKSH2 = "20261202_ST_ZKSH.xml";
        readonly string _dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
        /// <summary>
        /// Computed from _dir on each access.
        /// </summary>
        string Gdb => Path.Combine(_dir, "cil.gdb");

        public Vfr2EsriTests() => Directory.CreateDirectory(Gdb);

        public void Dispose()
        {
            try { Directory.Delete(_dir, true); } catch (IOException) { }
        }

        /// <summary>
        /// By default there is no full text, no attribute check and no backup; _dir is the last
        /// Execute argument, and the backup test later finds its backup geodatabase there.
        /// </summary>
        Vfr2EsriManager Run(VfrOperationTypeEnum op, string file, bool calcFts = false, bool checkAttribs = false, bool backup = false)
        {
            var manager = new Vfr2EsriManager(Gdb, op);
            manager.Execute(TestData.File(file), DateOf(file), calcFts, checkAttribs, false, backup, _dir);
            return manager;
        }

        /// <summary>
        /// For example, "20261201_ST_ZKSH.xml" gives 2026-12-01; the invariant culture keeps
        /// parsing independent of the machine's locale.
        /// </summary>
        static DateTime DateOf(string file) => DateTime.ParseExact(file.Substring(0, 8), "yyyyMMdd", CultureInfo.InvariantCulture);


        /// <summary>
        /// Single throws unless exactly one row matches, so a missing or duplicate row fails the
        /// test; the value is compared as text.
        /// </summary>
        string Text(string dataset, string field, string where) => Value(Rows(Gdb, dataset, where).Single(), field).ToString();

        void AssertFeaturesWithShapes(Dictionary<string, int> counts)
        {
            foreach (var c in counts)
            {
                var rows = Rows(Gdb, c.Key);
                Assert.True(c.Value == rows.Count, $"{c.Key}: {rows.Count}");
                // Every row's SHAPE must hold a geometry and not be null.
                Assert.All(rows, r => Assert.IsAssignableFrom<IGeometry>(Value(r, "SHAPE")));
            }
        }

        // Obsahuje uložený tvar prvku bod (x, y)? Dotaz jde přes prostorový filtr geodatabáze.
        bool Covers(string dataset, string where, double x, double y)
        {
            var fc = (IFeatureClass)Dataset(Gdb, dataset);
            // With esriSpatialRelWithin and the point as the query geometry, the search finds
            // features that contain the point.
            var filter = new SpatialFilterClass { Geometry = new PointClass { X = x, Y = y }, GeometryField = fc.ShapeFieldName,
                SpatialRel = esriSpatialRelEnum.esriSpatialRelWithin, WhereClause = where };
            // Only whether a first feature exists matters.
            return fc.Search(filter, false).NextFeature() != null;
        }

        [Fact]
        public void ImportOfAnObecFileWritesFeaturesGeometryRelatedRowsMetadataAndFullText()
        {
            // calcFts: true fills the full-text fields that are checked at the end.
            Run(VfrOperationTypeEnum.Import, OB, calcFts: true);

            var counts = new Dictionary<string, int> { { "Obec", 1 }, { "CastObce", 2 }, { "KatastralniUzemi", 2 }, { "Zsj", 2 }, { "Ulice", 2 },
                { "Parcela", 8 }, { "ParcelaDefinicniBod", 8 }, { "StavebniObjekt", 4 }, { "StavebniObjektDefinicniBod", 4 }, { "AdresniMisto", 4 } };
            AssertFeaturesWithShapes(counts);
            // 3176410101 je kruh r=10 kolem (-540200,-1170005), 3176409101 má týž kruh jako díru; tři body kruhu by daly jen trojúhelník
            Assert.True(Covers("Parcela", "Id = 3176410101", -540200, -1170014));
            // -1170016 lies 11 from the centre, outside r=10, while -1170014 lies 9 from it,
            // inside.
            Assert.False(Covers("Parcela", "Id = 3176410101", -540200, -1170016));
            // The parcel with the hole must not cover a point inside the circle, but it does cover
            // (-540240,-1170040), about 53 from the centre.
            Assert.False(Covers("Parcela", "Id = 3176409101", -540200, -1170014));
            Assert.True(Covers("Parcela", "Id = 3176409101", -540240, -1170040));
            // budova 41526702: oblouk přes (-540050,-1170003) vyboulený nad tětivu
            Assert.True(Covers("StavebniObjekt", "Kod = 41526702", -540053, -1170004));

            // Parcel 3176407101 has two BonitovaneDily rows, so its key appears twice after
            // sorting.
            Assert.Equal(new[] { "3176407101", "3176407101", "3176503101" }, Rows(Gdb, "BonitovaneDily").Select(r => Value(r, "ParcelaId").ToString()).OrderBy(k => k));
            Assert.Equal(3, Rows(Gdb, "ZpusobyOchranyPozemku").Count);
            Assert.Equal(2, Rows(Gdb, "ZpusobyOchrany", "StavebniObjekt = 41526705").Count);
            Assert.Equal(2, Rows(Gdb, "DetailniTEA").Count);

            IRow meta = Rows(Gdb, "VFRMetadata").Single();
            // Datum, TypSouboru and VerzeVFR are compared together in one assertion.
            Assert.Equal(new object[] { new DateTime(2026, 11, 30), "OB_UKSH", "2.1" }, new[] { Value(meta, "Datum"), Value(meta, "TypSouboru"), Value(meta, "VerzeVFR") });

            // The four address points cover a street with orientation number and letter, a house
            // number without a street, a street with the part of the municipality, and an evidence
            // number.
            Assert.Equal("Lázeňská 101/5a, 76311 Želechovice nad Dřevnicí", Text("AdresniMisto", "Adresa", "Kod = 27015001"));
            Assert.Equal("č.p. 102, 76311 Želechovice nad Dřevnicí", Text("AdresniMisto", "Adresa", "Kod = 27015002"));
            Assert.Equal("Pod Lesem 15/3, Lhotsko, 76311 Želechovice nad Dřevnicí", Text("AdresniMisto", "Adresa", "Kod = 27015003"));
            Assert.Equal("Lhotsko č.ev. 7, 76311 Želechovice nad Dřevnicí", Text("AdresniMisto", "Adresa", "Kod = 27015005"));
            Assert.Equal("Lhotsko u Želechovic 310/2", Text("ParcelaDefinicniBod", "KatastralniUzemiCisloParcely", "Id = 3176503101"));
            Assert.Equal("Pod Lesem, Želechovice nad Dřevnicí", Text("Ulice", "Ulice", "Kod = 771219"));
        }

        [Fact]
        public void UpdatesReplaceInsertAndDeleteFeaturesAndRecomputeFilledFullText()
        {
            // Import with full text, then both change files in date order; the last manager is
            // kept to read the latest update date.
            Run(VfrOperationTypeEnum.Import, OB, calcFts: true);
            Run(VfrOperationTypeEnum.Update, ZKSH1);
            Vfr2EsriManager last = Run(VfrOperationTypeEnum.Update, ZKSH2);

            // PocetBytu must read 3 in all three datasets; DetailniTEA is keyed by StavebniObjekt,
            // the other two by Kod.
            foreach (string ds in new[] { "StavebniObjekt", "StavebniObjektDefinicniBod", "DetailniTEA" })
                Assert.Equal("3", Text(ds, "PocetBytu", ds == "DetailniTEA" ? "StavebniObjekt = 41526701" : "Kod = 41526701"));
            // Related ZpusobyOchrany rows of the updated building carry the change's IdTransakce.
            Assert.Equal("7002", Text("ZpusobyOchrany", "IdTransakce", "StavebniObjekt = 41526701"));

            // Inserted parcel, building and building detail rows exist.
            Assert.Single(Rows(Gdb, "Parcela", "Id = 3176411101"));
            Assert.Single(Rows(Gdb, "StavebniObjekt", "Kod = 41526707"));
            Assert.Single(Rows(Gdb, "DetailniTEA", "StavebniObjekt = 41526707"));

            // A deleted building, address point or parcel also loses its definition point and its
            // rows in the related tables.
            foreach (string ds in new[] { "StavebniObjekt", "StavebniObjektDefinicniBod" })
                Assert.Empty(Rows(Gdb, ds, "Kod = 41526705"));
            Assert.Empty(Rows(Gdb, "ZpusobyOchrany", "StavebniObjekt = 41526705"));
            Assert.Empty(Rows(Gdb, "DetailniTEA", "StavebniObjekt = 41526705"));
            Assert.Empty(Rows(Gdb, "AdresniMisto", "Kod = 27015005"));
            foreach (string ds in new[] { "Parcela", "ParcelaDefinicniBod" })
                Assert.Empty(Rows(Gdb, ds, "Id = 3176503101"));
            Assert.Empty(Rows(Gdb, "BonitovaneDily", "ParcelaId = 3176503101"));
            Assert.Empty(Rows(Gdb, "ZpusobyOchranyPozemku", "ParcelaId = 3176503101"));

            // Full text is recomputed, because it was filled at import: the street rename changes
            // both the Ulice text and the address of 27015003.
            Assert.Equal("Lesní, Želechovice nad Dřevnicí", Text("Ulice", "Ulice", "Kod = 771219"));
            Assert.Equal("Lesní 15/3, Lhotsko, 76311 Želechovice nad Dřevnicí", Text("AdresniMisto", "Adresa", "Kod = 27015003"));
            Assert.Equal("Lázeňská 230/9, 76311 Želechovice nad Dřevnicí", Text("AdresniMisto", "Adresa", "Kod = 27015007"));
            Assert.Equal("Želechovice nad Dřevnicí 160", Text("ParcelaDefinicniBod", "KatastralniUzemiCisloParcely", "Id = 3176411101"));

            // One metadata row for each applied file, in the order they were applied.
            Assert.Equal(new[] { "OB_UKSH", "ST_ZKSH", "ST_ZKSH" }, Rows(Gdb, "VFRMetadata").Select(r => Value(r, "TypSouboru")));
            // Equals the date of the newest change file.
            Assert.Equal(new DateTime(2026, 12, 2), last.GetLastUpdateDate());
        }

        /// <summary>
        /// The first case gives street, numbers, part of the municipality, postcode and the MOP
        /// name. In the second case there is no street, type code 2 gives "č.ev.", and a part name
        /// equal to the municipality name is not repeated.
        /// </summary>
        [Theory]
        [InlineData("Karlova", "1", "Josefov", "Staré Město", "Praha", "Praha 1", "Karlova 150/12, Staré Město, 11000 Praha 1")]
        [InlineData("", "2", "Zlín", "Zlín", "Zlín", "", "č.ev. 150/12, 11000 Zlín")]
        public void AddressTextFollowsStreetPartOfMunicipalityAndMop(string ulice, string typ, string castObce, string katUz, string obec, string mop, string expected)
        {
            // Keys are Dataset.Field names, and their values stand for the joined rows the address
            // is built from.
            var values = new Dictionary<string, string>
            {
                { "Ulice.Nazev", ulice }, { "AdresniMisto.CisloDomovni", "150" }, { "AdresniMisto.CisloOrientacni", "12" },
                { "AdresniMisto.CisloOrientacniPismeno", "" }, { "AdresniMisto.Psc", "11000" }, { "StavebniObjektDefinicniBod.TypStavebnihoObjektuKod", typ },
                { "CastObce.Nazev", castObce }, { "KatastralniUzemi.Nazev", katUz }, { "Obec.Nazev", obec }, { "MopDefinicniBod.Nazev", mop },
            };
            Assert.Equal(expected, new FtsFieldAddressDef().CalcFieldValue(values));
        }

        [Fact]
        public void UpdateWithBackupFillsBackupGdbAndAddsFieldsMissingInTarget()
        {
            // Imported without full text, which the last assertion relies on.
            Run(VfrOperationTypeEnum.Import, OB);
            // cíl bez pole VerzeVFR: tabulku VFRMetadata založím znovu bez něj
            var meta = (ITable)Dataset(Gdb, "VFRMetadata");
            var fields = new FieldsClass();
            // Copies every field except VerzeVFR into the new definition.
            for (int i = 0; i < meta.Fields.FieldCount; i++)
                if (meta.Fields.get_Field(i).Name != "VerzeVFR")
                    fields.AddField(meta.Fields.get_Field(i));
            ((IDataset)meta).Delete();
            ((IFeatureWorkspace)new FileGDBWorkspaceFactoryClass().OpenFromFile(Gdb, 0)).CreateTable("VFRMetadata", fields, null, null, "");

            // With checkAttribs and backup on, the update must add the missing VerzeVFR field
            // back.
            Run(VfrOperationTypeEnum.Update, ZKSH1, checkAttribs: true, backup: true);

            // The backup geodatabase is named after the change file and lies in _dir.
            string backup = Path.Combine(_dir, "20261201_ST_ZKSH.gdb");
            // One backup table for each dataset and operation the change file touches, with its
            // key field and the expected sorted key values; ZpusobyOchrany_Delete holds two rows
            // of the same building.
            var expected = new Dictionary<string, string>
            {
                { "Parcela_Insert", "Id:3176411101" }, { "ParcelaDefinicniBod_Insert", "Id:3176411101" },
                { "StavebniObjekt_Insert", "Kod:41526707" }, { "StavebniObjekt_Update", "Kod:41526701" }, { "StavebniObjekt_Delete", "Kod:41526705" },
                { "StavebniObjektDefinicniBod_Insert", "Kod:41526707" }, { "StavebniObjektDefinicniBod_Update", "Kod:41526701" },
                { "StavebniObjektDefinicniBod_Delete", "Kod:41526705" },
                { "DetailniTEA_Insert", "StavebniObjekt:41526707" }, { "DetailniTEA_Update", "StavebniObjekt:41526701" },
                { "DetailniTEA_Delete", "StavebniObjekt:41526705" },
                { "ZpusobyOchrany_Update", "StavebniObjekt:41526701" }, { "ZpusobyOchrany_Delete", "StavebniObjekt:41526705,41526705" },
                { "AdresniMisto_Insert", "Kod:27015007" }, { "AdresniMisto_Delete", "Kod:27015005" },
            };
            var names = new List<string>();
            IEnumDataset datasets = new FileGDBWorkspaceFactoryClass().OpenFromFile(backup, 0).get_Datasets(esriDatasetType.esriDTAny);
            for (IDataset ds; (ds = datasets.Next()) != null;)
                names.Add(ds.Name);
            // The name sets must match exactly: no backup table may be missing or extra.
            Assert.Equal(expected.Keys.OrderBy(n => n), names.OrderBy(n => n));
            foreach (var e in expected)
            {
                string key = e.Value.Split(':')[0];
                // The table name is part of both strings, so a mismatch shows which table differs.
                Assert.Equal($"{e.Key} {e.Value}", $"{e.Key} {key}:" + string.Join(",", Rows(backup, e.Key).Select(r => Value(r, key).ToString()).OrderBy(v => v)));
            }

            // The re-added field is filled in the update's metadata row.
            Assert.Equal("2.1", Text("VFRMetadata", "VerzeVFR", "TypSouboru = 'ST_ZKSH'"));
            // FTS pole nebyla při importu vyplněna, aktualizace je tedy nepočítá
            Assert.IsType<DBNull>(Value(Rows(Gdb, "AdresniMisto", "Kod = 27015007").Single(), "Adresa"));
        }

        [Theory]
        [InlineData("<vf:Parcely/>")]
        [InlineData("<vf:Parcely></vf:Parcely>")]
        public void ImportPassesOverABlockWithoutFeatures(string emptyBlock)
        {
            string file = Path.Combine(_dir, OB);
            // Singleline lets .* cross newlines, and the greedy match runs from the first opening
            // Parcely tag to the last closing one.
            System.IO.File.WriteAllText(file, Regex.Replace(System.IO.File.ReadAllText(TestData.File(OB)), "<vf:Parcely>.*</vf:Parcely>", emptyBlock, RegexOptions.Singleline));

            new Vfr2EsriManager(Gdb, VfrOperationTypeEnum.Import).Execute(file, DateOf(OB), false, false, false, false, _dir);

            // No parcels are written, but the other blocks are still imported.
            Assert.Empty(Rows(Gdb, "Parcela"));
            Assert.Equal(4, Rows(Gdb, "StavebniObjekt").Count);
        }

        [Fact]
        public void AlreadyImportedChecksAnswerFromStateAndElectionFiles()
        {
            // Before any import, every check reports nothing: a null date and false for each flag.
            var empty = new Vfr2EsriManager(Gdb, VfrOperationTypeEnum.Import);
            Assert.Equal(new object[] { null, false, false, false },
                new object[] { empty.GetLastUpdateDate(), empty.StatAlreadyImported(), empty.ObecAlreadyImported("554782"), empty.VolebniOkrskyAlreadyImported() });

            // A state file marks the state as imported, and obec 554782 as well, but not 500011
            // and not the voting districts.
            Vfr2EsriManager stat = Run(VfrOperationTypeEnum.Import, "20261130_ST_UKSH.xml");
            Assert.Equal(new object[] { new DateTime(2026, 11, 30), true, true, false, false },
                new object[] { stat.GetLastUpdateDate(), stat.StatAlreadyImported(), stat.ObecAlreadyImported("554782"), stat.ObecAlreadyImported("500011"), stat.VolebniOkrskyAlreadyImported() });

            // soubor volebních okrsků má jiný jmenný prostor hlavičky a datum poslední aktualizace neposouvá
            var vo = new Vfr2EsriManager(Gdb, VfrOperationTypeEnum.Import);
            // Execute gets 2026-12-05 and an empty last argument, yet the last update date must
            // still read 2026-11-30 afterwards.
            vo.Execute(TestData.File("20261130_ST_UVOH.xml"), new DateTime(2026, 12, 5), false, false, false, false, "");
            Assert.True(vo.VolebniOkrskyAlreadyImported());
            Assert.False(EsriWorkspaceHelper.CheckIfDatasetEmpty(Dataset(Gdb, "VolebniOkrsek")));
            Assert.Equal(new DateTime(2026, 11, 30), vo.GetLastUpdateDate());

            var counts = new Dictionary<string, int> { { "Stat", 1 }, { "RegionSoudrznosti", 2 }, { "Vusc", 2 }, { "Okres", 2 }, { "Orp", 2 }, { "Pou", 2 },
                { "Obec", 1 }, { "SpravniObvod", 1 }, { "Mop", 1 }, { "MopDefinicniBod", 1 }, { "Momc", 1 }, { "VolebniOkrsek", 3 } };
            AssertFeaturesWithShapes(counts);
            // One metadata row per file: the state file first, then the voting-district file.
            Assert.Equal(new[] { "ST_UKSH", "ST_UVOH" }, Rows(Gdb, "VFRMetadata").Select(r => Value(r, "TypSouboru")));
        }
    }
}
