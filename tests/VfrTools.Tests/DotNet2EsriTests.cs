/*
 * Drives DotNet2EsriManager directly, without the tools or a server. The constructor gives each
 * test a fresh temporary .gdb directory and a manager built with the VFR and system feature and
 * domain containers and a Gml2EsriConverter. Features come from FeatureModelTests.Read of the
 * sample files and are passed to Import, Update or Delete; the rows are then queried back through
 * the TestData helpers. Tests that change static settings in Config.ConfigFile restore them in a
 * finally block so that later tests see the original values.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using RALRARIX.DotNet2Esri;
using RALRARIX.DotNet2Esri.SystemFeatures;
using RALRARIX.Vfr2Esri;
using RALRARIX.VFR.GdbFeature;
using RALRARIX.VFR.Xml2DotNet;
using RALRARIX.VFR.Xml2DotNet.Gml;
using RALRARIX.VFR.Xml2DotNet.VfrFeatures;
using Xunit;

namespace VfrTools.Tests
{
    public class DotNet2EsriTests : IDisposable
    {
        /// <summary>
        /// The full OB export of obec 500011 and two daily change files that follow it.
        /// </summary>
        const string Ob = "20261130_OB_500011_UKSH.xml", Zk1 = "20261201_ST_ZKSH.xml", Zk2 = "20261202_ST_ZKSH.xml";
        /// <summary>
        /// The "N" format gives the GUID as 32 digits with no hyphens.
        /// </summary>
        readonly string _gdb = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".gdb");
        readonly DotNet2EsriManager _manager;

        public DotNet2EsriTests()
        {
            // The directory has to exist before the manager is built. The first test checks that
            // the datasets exist before any import, so building the manager has to create them.
            Directory.CreateDirectory(_gdb);
            // jako konstruktor Vfr2EsriManager
            _manager = new DotNet2EsriManager(_gdb,
                new List<IGdbFeaturesContainer> { VfrFeatureContainer.Instance, SysFeaturesContainer.Instance },
                new List<IGdbDomainsContainer> { VfrDomainsContainer.Instance, SysDomainsContainer.Instance },
                new Gml2EsriConverter());
        }

        public void Dispose()
        {
            // A directory that cannot be deleted, whether from an I/O error or lack of access,
            // does not fail the test.
            try { Directory.Delete(_gdb, true); } catch (IOException) { } catch (UnauthorizedAccessException) { }
        }

        void ImportOb()
        {
            // The header block is not a feature block for Import; the first test writes it
            // separately with InsertDirectly.
            foreach (var block in FeatureModelTests.Read(Ob).Where(b => b.Key != "vf:Hlavicka"))
                _manager.Import(block.Value, false);
        }

        IDataset Dataset(string name) => TestData.Dataset(_gdb, name);

        /// <summary>
        /// With a geometry given, the where clause is ignored and the rows are those whose Shape
        /// relates to that geometry by esriSpatialRelWithin.
        /// </summary>
        List<IRow> Rows(string dataset, string where = "", IGeometry within = null) =>
            TestData.Rows(_gdb, dataset, within == null ? new QueryFilter { WhereClause = where }
                : (IQueryFilter)new SpatialFilterClass { Geometry = within, SpatialRel = esriSpatialRelEnum.esriSpatialRelWithin, GeometryField = "Shape" });

        static object Val(IRow row, string field) => TestData.Value(row, field);

        static long Long(IRow row, string field) => Convert.ToInt64(Val(row, field));

        [Fact]
        public void ImportWritesAttributesAndGeometryIntoTheDatasetsOfTheContainers()
        {
            // Every out dataset of every feature type of both containers must exist, and it must
            // be a feature class exactly when the helper reports a geometry type for it.
            foreach (Type type in VfrFeatureContainer.Instance.FeatureTypes.Concat(SysFeaturesContainer.Instance.FeatureTypes))
                foreach (string ds in GdbFeatureHelper.GetOutDatasetNames(type))
                {
                    IDataset dataset = Dataset(ds);
                    Assert.True(dataset != null, ds + " chybi");
                    Assert.True((GdbFeatureHelper.GetDatasetGeometryType(type, ds) != null) == dataset is IFeatureClass, ds);
                }

            ImportOb();
            // Inserting the header produces the single VFRMetadata row checked at the end.
            _manager.InsertDirectly(FeatureModelTests.Read(Ob)["vf:Hlavicka"]);

            Assert.Equal(8, Rows("Parcela").Count);
            IRow parcel = Assert.Single(Rows("Parcela", "Id = 3176405101"));
            Assert.Equal(120, Long(parcel, "KmenoveCislo"));
            Assert.Equal(790109, Long(parcel, "KatastralniUzemi"));
            var point = (IPoint)Val(Assert.Single(Rows("ParcelaDefinicniBod", "Id = 3176405101")), "Shape");
            Assert.Equal(new[] { -540090.0, -1169930.0 }, new[] { point.X, point.Y });
            // polygon parcely lezi tam, kde ho popisuje GML
            IRow hit = Assert.Single(Rows("Parcela", within: new PointClass { X = -540050, Y = -1170010 }));
            Assert.Equal(3176406101, Long(hit, "Id"));
            // navazane zaznamy a metadata
            Assert.Equal(2, Rows("ZpusobyOchrany", "StavebniObjekt = 41526705").Count);
            Assert.Equal(2, Long(Assert.Single(Rows("DetailniTEA", "StavebniObjekt = 41526701")), "PocetBytu"));
            Assert.Equal("OB_UKSH", Val(Assert.Single(Rows("VFRMetadata")), "TypSouboru"));
        }

        [Fact]
        public void UpdateReplacesExistingIdsAndInsertsNewFeaturesOnlyUnderAnExistingParent()
        {
            ImportOb();
            var changes = FeatureModelTests.Read(Zk1);
            // Reading the file a second time gives an object separate from the one in changes, so
            // editing it leaves changes intact.
            var orphan = (ParcelaFeature)FeatureModelTests.Read(Zk1)["vf:Parcela"][0];
            orphan.Id = 3176499101;
            // With no matching cadastral area in the target, the new parcel has no parent and must
            // not be inserted; 3176499101 is expected in neither dataset.
            orphan.PaiKatastralniUzemi.KuiKod = 999999; // katastralni uzemi v cili neni

            // The parcels, with the orphan appended, and the buildings are updated in two separate
            // calls.
            _manager.Update(changes["vf:Parcela"].Append(orphan).ToList(), false, null);
            _manager.Update(changes["vf:StavebniObjekt"], false, null);

            foreach (string ds in new[] { "Parcela", "ParcelaDefinicniBod" })
            {
                Assert.Single(Rows(ds, "Id = 3176411101"));
                Assert.Empty(Rows(ds, "Id = 3176499101"));
            }
            foreach (string ds in new[] { "StavebniObjekt", "StavebniObjektDefinicniBod" })
            {
                // 41526701 is replaced (flats 2 → 3) and 41526707 is added, so the count of 5 is
                // the OB file's 4 buildings plus 1.
                Assert.Equal(3, Long(Assert.Single(Rows(ds, "Kod = 41526701")), "PocetBytu"));
                Assert.Single(Rows(ds, "Kod = 41526707"));
                Assert.Equal(5, Rows(ds).Count);
            }
            // The related DetailniTEA row is replaced as well, from 2 flats to 3, and one is added
            // for the new building.
            Assert.Equal(3, Long(Assert.Single(Rows("DetailniTEA", "StavebniObjekt = 41526701")), "PocetBytu"));
            Assert.Single(Rows("DetailniTEA", "StavebniObjekt = 41526707"));
        }

        [Fact]
        public void DeleteRemovesTheIdsFromTheOutAndRelatedDatasets()
        {
            ImportOb();
            Type type = typeof(StavebniObjektFeature);
            // The deletion covers the type's out datasets and its related datasets together.
            var datasets = GdbFeatureHelper.GetOutDatasetNames(type).Concat(GdbFeatureHelper.GetRelatedDatasetNames(type)).ToList();
            // The key column differs between datasets (Kod in one, StavebniObjekt in another), so
            // it is read from each dataset's definition.
            Func<string, string> where = ds => _manager.EsriWorkspace.GetEsriDatasetDef(ds).PrimaryKeyFieldName + " = 41526705";
            Assert.All(datasets, ds => Assert.NotEmpty(Rows(ds, where(ds))));

            // Delete takes the ids to remove per dataset name.
            _manager.Delete(datasets.ToDictionary(ds => ds, ds => new List<long> { 41526705 }), null);

            Assert.All(datasets, ds => Assert.Empty(Rows(ds, where(ds))));
            // Four buildings less 41526705 leaves 3; its two ZpusobyOchrany rows go, leaving one.
            Assert.Equal(3, Rows("StavebniObjekt").Count);
            Assert.Single(Rows("ZpusobyOchrany"));
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void AnInvalidFeatureAbortsOrWithSkipInvalidFeaturesGoesToTheSkipLog(bool skipInvalidFeatures)
        {
            var parcels = FeatureModelTests.Read(Ob)["vf:Parcela"];
            var invalid = (ParcelaFeature)parcels[2];
            // 40000 is above 32767, the largest Int16, so writing it to the ShortInt field
            // overflows.
            invalid.DruhPozemkuKod = 40000; // pole ShortInt

            if (!skipInvalidFeatures)
            {
                // Without skipping, the OverflowException escapes Import and stops the import.
                Assert.Throws<OverflowException>(() => _manager.Import(parcels, false));
                return;
            }
            _manager.Import(parcels, true);
            // The collected skips are written as WriteSkipLog rows under the given file name.
            _manager.WriteFeatureSkipLog("20261130_OB_500011_UKSH");

            // 8 - 1 = 7 parcels; the log holds one row for each dataset the invalid parcel would
            // have gone to, both carrying its id.
            Assert.Equal(7, Rows("Parcela").Count);
            Assert.Empty(Rows("Parcela", "Id = " + invalid.Id));
            var log = Rows("WriteSkipLog");
            Assert.Equal(new[] { "Parcela", "ParcelaDefinicniBod" }, log.Select(r => (string)Val(r, "DatasetName")).OrderBy(n => n));
            Assert.All(log, r => Assert.Equal(invalid.Id, Long(r, "FeatureId")));
            Assert.All(log, r => Assert.Equal("20261130_OB_500011_UKSH", Val(r, "VfrFileName")));
        }

        [Fact]
        public void WithSkipNullPolygonsAParcelWithoutAPolygonIsLeftOutOfParcelaOnly()
        {
            var parcels = FeatureModelTests.Read(Ob)["vf:Parcela"].Cast<ParcelaFeature>().ToList();
            // Parcel 0 has no polygon at all. Parcel 1's ring runs out and back along one segment,
            // so its area is 0.
            parcels[0].PaiGeometrie.HraniceOrig = null;
            ((DirectPositionListType)((LinearRingType)parcels[1].PaiGeometrie.HraniceOrig.Item.exterior.Item).Items[0]).coords =
                "-698910 -1100900 -698890 -1100900 -698910 -1100900 -698910 -1100900"; // plocha 0
            // The setting is static and shared, so it is saved and restored even when Import
            // throws.
            bool saved = Config.ConfigFile.SkipNullPolygons;
            Config.ConfigFile.SkipNullPolygons = true;
            try
            {
                _manager.Import(parcels.Cast<IGdbFeature>().ToList(), false);
            }
            finally
            {
                Config.ConfigFile.SkipNullPolygons = saved;
            }

            // Both parcels are missing from Parcela (8 - 2 = 6), while all 8 definition points
            // stay in ParcelaDefinicniBod.
            Assert.Equal(6, Rows("Parcela").Count);
            Assert.Empty(Rows("Parcela", string.Format("Id IN ({0}, {1})", parcels[0].Id, parcels[1].Id)));
            Assert.Equal(8, Rows("ParcelaDefinicniBod").Count);
        }

        [Theory]
        [InlineData("ADD")]
        [InlineData("VALIDATE")]
        public void AWithinSpatialCheckAdmitsANewFeatureInsideTheParentPolygonOnly(string checkMethod)
        {
            ImportOb();
            // Per the comments, 27015007 lies inside the obec and 27015008 outside it; each is
            // taken from a different change file.
            var inside = (AdresniMistoFeature)FeatureModelTests.Read(Zk1)["vf:AdresniMisto"][0]; // 27015007 v obci
            var outside = (AdresniMistoFeature)FeatureModelTests.Read(Zk2)["vf:AdresniMisto"][0]; // 27015008 mimo obec
            if (checkMethod == "ADD")
                foreach (var a in new[] { inside, outside })
                {   // bez nadrazeneho prvku v cili: atributova kontrola je nepusti, ADD je prida podle polohy
                    // Placeholder parent codes and a cleared VO_Kod leave both address points
                    // without a parent in the target.
                    a.AmiStavebniObjekt.SoiKod = 1;
                    a.AmiUlice.UliKod = 1;
                    a.VO_Kod = null;
                }
            var saved = Config.ConfigFile.Update.SpatialChecks;
            // The configuration is reduced to one check: AdresniMisto within Obec, using the
            // method under test.
            Config.ConfigFile.Update.SpatialChecks = new List<SpatialCheck> { new SpatialCheck
                { VfrFeatureToCheck = "AdresniMisto", CheckMethod = checkMethod, SpatialRelationOper = "WITHIN", FeatureToCheckAgainst = "Obec" } };
            try
            {
                _manager.Update(new List<IGdbFeature> { inside, outside }, false, null);
            }
            finally
            {
                Config.ConfigFile.Update.SpatialChecks = saved;
            }

            // With either method, only the address point inside the obec polygon ends up in
            // AdresniMisto.
            Assert.Equal(new long[] { 27015007 }, Rows("AdresniMisto", "Kod IN (27015007, 27015008)").Select(r => Long(r, "Kod")));
        }
    }
}
