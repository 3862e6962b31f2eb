/*
 * Reads the sample VFR files into feature objects in the same way the importer does, and checks
 * the deserialised model. The tests count each block's features against an XDocument of the same
 * file, walk the GML geometry forms, and check that related features carry their parent's key.
 * Read is internal because DotNet2EsriTests builds its input from it as well.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;
using RALRARIX.VFR.GdbFeature;
using RALRARIX.VFR.Xml2DotNet;
using RALRARIX.VFR.Xml2DotNet.Gml;
using RALRARIX.VFR.Xml2DotNet.Helpers;
using RALRARIX.VFR.Xml2DotNet.VfrFeatures;
using Xunit;

namespace VfrTools.Tests
{
    public class FeatureModelTests
    {
        /// <summary>
        /// Maps each block element to the element name of its features. Blocks not listed here are
        /// skipped node by node. The header is a single element and maps to itself.
        /// </summary>
        static readonly Dictionary<string, string> Blocks = new Dictionary<string, string>
        {
            { "vf:Hlavicka", "vf:Hlavicka" }, { "vf:Parcely", "vf:Parcela" }, { "vf:StavebniObjekty", "vf:StavebniObjekt" },
            { "vf:AdresniMista", "vf:AdresniMisto" }, { "vf:Ulice", "vf:Ulice" }, { "vf:Obce", "vf:Obec" },
            { "vf:KatastralniUzemi", "vf:KatastralniUzemi" }, { "vf:CastiObci", "vf:CastObce" }, { "vf:Zsj", "vf:Zsj" },
            { "vf:Mop", "vf:Mop" }, { "vf:Momc", "vf:Momc" }, { "vf:ZaniklePrvky", "vf:ZaniklyPrvek" },
            { "vf:SpravniObvody", "vf:SpravniObvod" }, { "vf:Pou", "vf:Pou" }, { "vf:Orp", "vf:Orp" }, { "vf:Okresy", "vf:Okres" },
            { "vf:Vusc", "vf:Vusc" }, { "vf:RegionySoudrznosti", "vf:RegionSoudrznosti" }, { "vf:Staty", "vf:Stat" },
            { "vf:VolebniOkrsek", "vf:VO" },
        };

        // Čte VFR soubor jako Vfr2EsriManager: blok po bloku přes ReadSubtree, SimpleStreamAxis a XmlSerializer.
        internal static Dictionary<string, List<IGdbFeature>> Read(string fileName)
        {
            var result = new Dictionary<string, List<IGdbFeature>>();
            string path = TestData.File(fileName);
            // Skipping comments and whitespace leaves MoveToContent and the stream axis with only
            // element nodes to find.
            var settings = new XmlReaderSettings { IgnoreComments = true, IgnoreWhitespace = true };
            using (var reader = XmlReader.Create(path, settings))
            {
                reader.MoveToContent();
                // On a listed block, the block is read through a subtree reader, and disposing
                // that reader moves the outer reader past the block. Any other node is stepped
                // over with Read.
                while (!reader.EOF)
                {
                    if (reader.NodeType == XmlNodeType.Element && Blocks.TryGetValue(reader.Name, out string child))
                    {
                        using (XmlReader subtree = reader.ReadSubtree())
                        {
                            if (child != "vf:Hlavicka")
                                subtree.MoveToContent();
                            var feature = VfrFeaturesFactory.CreateVfrFeature(child);
                            // Only the header is deserialised with an explicit default namespace:
                            // files whose name contains UVOH use the special format's types
                            // namespace, and all others use the standard one.
                            var serializer = child == "vf:Hlavicka"
                                ? new XmlSerializer(feature.GetType(), fileName.Contains("UVOH")
                                    ? "urn:cz:isvs:ruian:schemas:SpecialniVymennyFormatTypy:v1" : "urn:cz:isvs:ruian:schemas:VymennyFormatTypy:v1")
                                : new XmlSerializer(feature.GetType());
                            // Each feature element is deserialised from its own reader. Results
                            // are keyed by feature name, so a block name appearing twice would
                            // keep only its last list.
                            var list = subtree.SimpleStreamAxis(child).Select(e => (IGdbFeature)serializer.Deserialize(e.CreateReader())).ToList();
                            result[child] = list;
                        }
                    }
                    else
                        reader.Read();
                }
            }
            return result;
        }

        [Theory]
        [InlineData("20261130_OB_500011_UKSH.xml")]
        [InlineData("20261130_ST_UKSH.xml")]
        [InlineData("20261130_ST_UVOH.xml")]
        [InlineData("20261201_ST_ZKSH.xml")]
        public void EveryFeatureOfABlockArrivesWithItsKey(string fileName)
        {
            // The file is loaded independently with XDocument to count what Read should return.
            var doc = XDocument.Load(TestData.File(fileName));
            var features = Read(fileName);

            foreach (var block in features.Where(b => b.Key != "vf:Hlavicka"))
            {
                // An element counts only if its parent is the block mapped to its name, so an
                // element of that name nested elsewhere is not counted.
                int inFile = doc.Descendants().Count(e => "vf:" + e.Name.LocalName == block.Key
                    && Blocks.TryGetValue("vf:" + e.Parent.Name.LocalName, out string child) && child == block.Key);
                Assert.True(inFile == block.Value.Count, $"{block.Key}: {inFile} in file, {block.Value.Count} read");
                // Features of vf:ZaniklyPrvek are not required to have a positive primary key.
                if (block.Key != "vf:ZaniklyPrvek")
                    Assert.All(block.Value, f => Assert.True(f.GetPrimaryKeyValue() > 0, block.Key + " bez klice"));
            }
            var header = (VfrMetadataFeature)features["vf:Hlavicka"].Single();
            Assert.Equal("2.1", header.VerzeVFR);
        }

        [Fact]
        public void GmlGeometryFormsDeserialise()
        {
            var features = Read("20261130_OB_500011_UKSH.xml");
            var budova = features["vf:StavebniObjekt"].Cast<StavebniObjektFeature>().Single(s => s.Kod == 41526702);
            // Follows building 41526702's polygon down to the first arc string of the first curve
            // of the exterior ring of its first surface.
            var ring = (RingType)budova.SoiGeometrie.HraniceOrig.MultiSurface.surfaceMember[0].Item.exterior.Item;
            var arc = ((CurveType)ring.curveMember[0].Item).segments.ItemsArcString[0];
            Assert.Equal("-540056 -1170006 -540050 -1170003 -540044 -1170006", ((DirectPositionListType)arc.Items[0]).coords);
            Assert.Equal("-540050 -1170010", budova.SoiGeometrie.DefBod.Point.Item.coords);

            var parcely = features["vf:Parcela"].Cast<ParcelaFeature>().ToList();
            // At least one parcel must have an interior ring whose first curve consists of exactly
            // one Circle segment.
            Assert.Contains(parcely, p => p.PaiGeometrie.HraniceOrig.Item.interior?.Any(i =>
                ((i.Item as RingType)?.curveMember[0].Item as CurveType)?.segments.ItemsCircle?.Length == 1) == true);
            Assert.All(parcely, p => Assert.NotNull(p.PaiGeometrie.HraniceOrig.Item.exterior));

            var ulice = features["vf:Ulice"].Cast<UliceFeature>().ToList();
            // Every street's definition line must deserialise as a LineString.
            Assert.All(ulice, u => Assert.IsType<LineStringType>(u.UliGeometrie.UliDefinicniCara.MultiCurve.curveMember[0].Item));
        }

        [Fact]
        public void RelatedFeaturesCarryTheParentKey()
        {
            var features = Read("20261130_OB_500011_UKSH.xml");
            var parents = features["vf:StavebniObjekt"].Concat(features["vf:Parcela"]).ToList();
            // Each related feature is paired with the parent it came from.
            var related = parents.SelectMany(p => p.GetRelatedFeatures().Select(r => new { Parent = p, Child = r })).ToList();

            // Buildings and parcels together yield exactly these four related feature types.
            Assert.Equal(new[] { "BonitovanyDilRelFeature", "DetailniTEARelFeature", "ZpusobOchranyPozemkuRelFeature", "ZpusobOchranyRelFeature" },
                related.Select(r => r.Child.GetType().Name).Distinct().OrderBy(n => n));
            // Each related feature's primary key value equals its parent's.
            Assert.All(related, r => Assert.Equal(r.Parent.GetPrimaryKeyValue(), r.Child.GetPrimaryKeyValue()));
        }
    }
}
