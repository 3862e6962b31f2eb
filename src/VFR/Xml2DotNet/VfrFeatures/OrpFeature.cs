/*
 * Deserializes an Orp element into OrpFeature and offers XmlIgnore getters that reduce its nested
 * parts to flat values for the Orp output dataset. XmlSerializer sets the scalar members and the
 * holders OpiNespravny, OpiOkres and OpiGeometrie. The read-only getters then derive the
 * incorrectness flag as text, the parent district code used as a key into OkresFeature, and the
 * original boundary multi-surface. The administrative municipality code SpravniObecKod is kept as
 * the plain long? read from XML, with no lookup. OpiOkres, OpiGeometrie and OpiOriginalniHranice
 * only mirror the nested XML elements.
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
    /// Orp
    /// </summary>
    [FeatureName("Orp", "OP")]
    [OutDataset("Orp", typeof(MultiSurfaceType), DatasetAliasName = "Orp")]
    [XmlRoot(ElementName = "Orp", Namespace = MainNamespaces.vfr)]
    public class OrpFeature : BaseFeature
    {
        /// <summary>
        /// Kód
        /// </summary>
        [PrimaryKey]
        [FieldInfo(new string[] { "Orp" }, "LongInt", "Kod", Alias = "Kód ORP")]
        [XmlElement(ElementName = "Kod", Namespace = OpiOrpTyp.ns)]
        public long Kod { get; set; }

        /// <summary>
        /// Název
        /// </summary>
        [FieldInfo(new string[] { "Orp" }, "String", "Nazev", Alias = "Název ORP", Length = 48)]
        [XmlElement(ElementName = "Nazev", Namespace = OpiOrpTyp.ns)]
        public string Nazev { get; set; }

        /// <summary>
        /// NespravnyOrp
        /// </summary>
        [XmlElement(ElementName = "Nespravny", Namespace = OpiOrpTyp.ns)]
        public bool? OpiNespravny { get; set; }

        /// <summary>
        /// Příznak nesprávnosti objektu v ISÚI
        /// </summary>
        [FieldInfo(new string[] { "Orp" }, "String", "Nespravny", Alias = "Příznak nesprávnosti", Length = 1)]
        [XmlIgnore]
        public string Nespravny
        {
            // Derived on demand from OpiNespravny. It has no setter, so it cannot get out of step
            // with the raw flag.
            get
            {
                // An absent Nespravny element gives null here, not "0", so "not stated" stays
                // separate from "not incorrect".
                if (!this.OpiNespravny.HasValue)
                {
                    return null;
                }
                else
                {
                    // Maps true to "1" and false to "0", the single character allowed by the
                    // column length of 1.
                    return this.OpiNespravny.Value ? "1" : "0";
                }
            }
        }

        /// <summary>
        /// KodSpravniObceOrp
        /// </summary>
        [FieldInfo(new string[] { "Orp" }, "LongInt", "SpravniObecKod", Alias = "Kód správní obce")]
        [XmlElement(ElementName = "SpravniObecKod", Namespace = OpiOrpTyp.ns)]
        public long? SpravniObecKod { get; set; }

        /// <summary>
        /// Okres
        /// </summary>
        [XmlElement(ElementName = "Okres", Namespace = OpiOrpTyp.ns )]
        public OpiOkres OpiOkres { get; set; }

        /// <summary>
        /// Okres
        /// </summary>
        [ForeignKey(typeof(OkresFeature))]
        [FieldInfo(new string[] { "Orp" }, "ShortInt", "Okres", Alias = "Nadřazený okres")]
        [XmlIgnore]
        public int? Okres
        {
            // Unwraps the district reference to its bare code, which serves as the foreign key
            // into OkresFeature.
            get
            {
                // OpiOkres is null when the Okres element is missing, and this test avoids a null
                // dereference.
                if (this.OpiOkres != null)
                {
                    // The nested Kod is read in the OkiOkresTyp namespace, as declared on
                    // OpiOkres.OkiKod, not in the Orp namespace. It remains null if that element
                    // is absent.
                    return this.OpiOkres.OkiKod;
                }
                else
                {
                    // With no district element the foreign key column is left empty.
                    return null;
                }
            }
        }

        /// <summary>
        /// PlatiOdOrp
        /// </summary>
        [FieldInfo(new string[] { "Orp" }, "Date", "PlatiOd", Alias = "Začátek platnosti")]
        [XmlElement(ElementName = "PlatiOd", Namespace = OpiOrpTyp.ns)]
        public DateTime? PlatiOd { get; set; }

        /// <summary>
        /// PlatiDoOrp
        /// </summary>
        [FieldInfo(new string[] { "Orp" }, "Date", "PlatiDo", Alias = "Konec platnosti")]
        [XmlElement(ElementName = "PlatiDo", Namespace = OpiOrpTyp.ns )]
        public DateTime? PlatiDo { get; set; }

        /// <summary>
        /// IdTransakceOrp
        /// </summary>
        [FieldInfo(new string[] { "Orp" }, "Double", "IdTransakce", Alias = "ID transakce v RÚIAN")]
        [XmlElement(ElementName = "IdTransakce", Namespace = OpiOrpTyp.ns)]
        public long? IdTransakce { get; set; }
        
        /// <summary>
        /// GlobalniIdNavrhuZmenyOrp
        /// </summary>
        [FieldInfo(new string[] { "Orp" }, "Double", "GlobalniIdNavrhuZmeny", Alias = "ID návrhu změny v ISÚI")]
        [XmlElement(ElementName = "GlobalniIdNavrhuZmeny", Namespace = OpiOrpTyp.ns)]
        public long? GlobalniIdNavrhuZmeny { get; set; }

        /// <summary>
        /// DatumVznikuOrp
        /// </summary>
        [FieldInfo(new string[] { "Orp" }, "Date", "DatumVzniku", Alias = "Datum vzniku prvku")]
        [XmlElement(ElementName = "DatumVzniku", Namespace = OpiOrpTyp.ns)]
        public DateTime? DatumVzniku { get; set; }

        /// <summary>
        /// GeometrieVe
        /// </summary>
        [XmlElement(ElementName = "Geometrie", Namespace = OpiOrpTyp.ns)]
        public OpiGeometrie OpiGeometrie { get; set; }

        /// <summary>
        /// OriginalniHraniceOrp
        /// </summary>
        [FieldInfo(new string[] { "Orp" }, "Geometry", "OriginalniHranice")]
        [XmlIgnore]
        public MultiSurfaceType OriginalniHranice
        {
            // Returns the gml MultiSurface found under Geometrie/OriginalniHranice, matching the
            // geometry type given to the Orp dataset.
            get
            {
                // Both the container and the boundary element may be missing. Because
                // OriginalniHranice is IsNullable, an xsi:nil element also arrives as null and is
                // handled by the same test.
                if (this.OpiGeometrie != null && this.OpiGeometrie.HraniceOrig != null)
                {
                    // The result is null when the boundary element exists but holds no
                    // MultiSurface.
                    return this.OpiGeometrie.HraniceOrig.MultiSurface;
                }
                else
                {
                    return null;
                }
            }
        }

    }

    /// <summary>
    /// OpiOkres
    /// </summary>
    public class OpiOkres
    {
        /// <summary>
        /// KdOkresOrp
        /// </summary>
        [XmlElement(ElementName = "Kod", Namespace = OkiOkresTyp.ns)]
        public int? OkiKod { get; set; }
    }

    /// <summary>
    /// OpiGeometrie
    /// </summary>
    public class OpiGeometrie
    {
        /// <summary>
        /// HraniceOrig
        /// </summary>
        [XmlElement(ElementName = "OriginalniHranice", Namespace = OpiOrpTyp.ns, IsNullable = true)]
        public OpiOriginalniHranice HraniceOrig { get; set; }
    }

    /// <summary>
    /// OpiOriginalniHranice
    /// </summary>
    public class OpiOriginalniHranice
    {
        /// <summary>
        /// MultiSurface
        /// </summary>
        [XmlElement(ElementName = "MultiSurface", Namespace = MainNamespaces.gml )]
        public MultiSurfaceType MultiSurface { get; set; }
    }

}
