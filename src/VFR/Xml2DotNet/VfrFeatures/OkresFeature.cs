/*
 * Maps an XML Okres element onto OkresFeature through XmlSerializer attributes and offers
 * flattened, read-only values for the output dataset named Okres. The serializer fills only the
 * settable members: the plain scalars plus the nested holders OkiNespravny, OkiVusc and
 * OkiGeometrie. The XmlIgnore getters then turn those nullable or nested pieces into single
 * columns: a one-character flag, the parent VÚSC code and the boundary multi-surface. The getters
 * keep no state and read the deserialized members on every call, so they always match what is
 * currently set. OkiVusc, OkiGeometrie and OkiOriginalniHranice exist only to mirror the nested
 * element layout.
 */
namespace RALRARIX.VFR.Xml2DotNet.VfrFeatures
{
    using RALRARIX.VFR.Abstraction;
    using RALRARIX.VFR.GdbFeature;
    using RALRARIX.VFR.GdbFeature.Attributes;
    using RALRARIX.VFR.Xml2DotNet.Gml;
    using System;
    using System.Xml.Serialization;

    /// <summary>
    /// Okres.
    /// </summary>
    [FeatureName("Okres", "OK")]
    [OutDataset("Okres", typeof(MultiSurfaceType), DatasetAliasName = "Okres")]
    [XmlRoot(ElementName = "Okres", Namespace = MainNamespaces.vfr)]
    public class OkresFeature : BaseFeature
    {
        /// <summary>
        /// Kód
        /// </summary>
        [PrimaryKey]
        [FieldInfo(new string[] { "Okres" }, "LongInt", "Kod", Alias = "Kód okresu")]
        [XmlElement(ElementName = "Kod", Namespace = OkiOkresTyp.ns)]
        public long Kod { get; set; }

        /// <summary>
        /// Název
        /// </summary>
        [FieldInfo(new string[] { "Okres" }, "String", "Nazev", Alias = "Název okresu", Length = 48)]
        [XmlElement(ElementName = "Nazev", Namespace = OkiOkresTyp.ns)]
        public string Nazev { get; set; }

        /// <summary>
        /// NespravnyOkr
        /// </summary>
        [XmlElement(ElementName = "Nespravny", Namespace = OkiOkresTyp.ns)]
        public bool? OkiNespravny { get; set; }

        /// <summary>
        /// Příznak nesprávnosti objektu v ISÚI
        /// </summary>
        [FieldInfo(new string[] { "Okres" }, "String", "Nespravny", Alias = "Příznak nesprávnosti", Length = 1)]
        [XmlIgnore]
        public string Nespravny
        {
            // Computed from OkiNespravny on each read. With no setter it is never filled from XML,
            // so OkiNespravny is the only input.
            get
            {
                // A missing Nespravny element leaves the bool? null, and that absence is passed on
                // as null rather than being read as false.
                if (!this.OkiNespravny.HasValue)
                {
                    return null;
                }
                else
                {
                    // true becomes "1" and false becomes "0", which fits the one-character length
                    // declared for this column.
                    return this.OkiNespravny.Value ? "1" : "0";
                }
            }
        }

        /// <summary>
        /// USC
        /// </summary>
        [XmlElement(ElementName = "Vusc", Namespace = OkiOkresTyp.ns)]
        public OkiVusc OkiVusc { get; set; }

        /// <summary>
        /// Vusc
        /// </summary>
        [ForeignKey(typeof(VuscFeature))]
        [FieldInfo(new string[] { "Okres" }, "ShortInt", "Vusc", Alias = "Nadřazený VÚSC")]
        [XmlIgnore]
        public int? Vusc
        {
            // Flattens the nested Vusc element to its code so the row can refer to a VuscFeature
            // by key.
            get
            {
                // Without a Vusc element OkiVusc stays null, and testing it first keeps the getter
                // from throwing.
                if (this.OkiVusc != null)
                {
                    // This can still be null when Vusc is present but has no Kod child. That Kod
                    // is read in the VuscIntTypy namespace, not the Okres one, as declared on
                    // OkiVusc.VciKod.
                    return this.OkiVusc.VciKod;
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// PlatiOdOkr
        /// </summary>
        [FieldInfo(new string[] { "Okres" }, "Date", "PlatiOd", Alias = "Začátek platnosti")]
        [XmlElement(ElementName = "PlatiOd", Namespace = OkiOkresTyp.ns)]
        public DateTime? PlatiOd { get; set; }

        /// <summary>
        /// PlatiDoOkr
        /// </summary>
        [FieldInfo(new string[] { "Okres" }, "Date", "PlatiDo", Alias = "Konec platnosti")]
        [XmlElement(ElementName = "PlatiDo", Namespace = OkiOkresTyp.ns)]
        public DateTime? PlatiDo { get; set; }

        /// <summary>
        /// IdTransakceOkr
        /// </summary>
        [FieldInfo(new string[] { "Okres" }, "Double", "IdTransakce", Alias = "ID transakce v RÚIAN")]
        [XmlElement(ElementName = "IdTransakce", Namespace = OkiOkresTyp.ns)]
        public long? IdTransakce { get; set; }
        
        /// <summary>
        /// GlobalniIdNavrhuZmenyOkr
        /// </summary>
        [FieldInfo(new string[] { "Okres" }, "Double", "GlobalniIdNavrhuZmeny", Alias = "ID návrhu změny v ISÚI")]
        [XmlElement(ElementName = "GlobalniIdNavrhuZmeny", Namespace = OkiOkresTyp.ns)]
        public long? GlobalniIdNavrhuZmeny { get; set; }

        /// <summary>
        /// NutsLauOkr
        /// </summary>
        [FieldInfo(new string[] { "Okres" }, "String", "NutsLau", Alias = "Kód územního celku v NUTS/LAU", Length = 6)]
        [XmlElement(ElementName = "NutsLau", Namespace = OkiOkresTyp.ns)]
        public string NutsLau { get; set; }

        /// <summary>
        /// DatumVznikuOkr
        /// </summary>
        [FieldInfo(new string[] { "Okres" }, "Date", "DatumVzniku", Alias = "Datum vzniku prvku")]
        [XmlElement(ElementName = "DatumVzniku", Namespace = OkiOkresTyp.ns)]
        public DateTime? DatumVzniku { get; set; }
        
        /// <summary>
        /// Genereci element pro kontejner geometrii
        /// </summary>
        [XmlElement(ElementName = "Geometrie", Namespace = OkiOkresTyp.ns)]
        public OkiGeometrie OkiGeometrie { get; set; }

        /// <summary>
        /// OriginalniHraniceOkr
        /// </summary>
        [FieldInfo(new string[] { "Okres" }, "Geometry", "OriginalniHranice")]
        [XmlIgnore]
        public MultiSurfaceType OriginalniHranice
        {
            // Reaches two levels down, from Geometrie to OriginalniHranice, to return the gml
            // MultiSurface, which matches the geometry type declared for the Okres dataset.
            get
            {
                // Both levels are checked because either can be absent. OriginalniHranice is
                // declared IsNullable, so an element marked xsi:nil also deserializes to null, the
                // same as a missing one.
                if (this.OkiGeometrie != null && this.OkiGeometrie.HraniceOrig != null)
                {
                    // The result is still null when OriginalniHranice has no MultiSurface child.
                    return this.OkiGeometrie.HraniceOrig.MultiSurface;
                }
                else
                {
                    return null;
                }
            }
        }
    }

    /// <summary>
    /// OkiVusc
    /// </summary>
    public class OkiVusc
    {
        /// <summary>
        /// KdVusc
        /// </summary>
        [XmlElement(ElementName = "Kod", Namespace = "urn:cz:isvs:ruian:schemas:VuscIntTypy:v1")]
        public int? VciKod { get; set; }
    }

    /// <summary>
    /// OkiGeometrie
    /// </summary>
    public class OkiGeometrie
    {
        /// <summary>
        /// HraniceOrig
        /// </summary>
        [XmlElement(ElementName = "OriginalniHranice", Namespace = OkiOkresTyp.ns, IsNullable = true)]
        public OkiOriginalniHranice HraniceOrig { get; set; }
    }

    /// <summary>
    /// OkiOriginalniHranice
    /// </summary>
    public class OkiOriginalniHranice
    {
        /// <summary>
        /// MultiSurface
        /// </summary>
        [XmlElement(ElementName = "MultiSurface", Namespace = MainNamespaces.gml)]
        public MultiSurfaceType MultiSurface { get; set; }
    }

}
