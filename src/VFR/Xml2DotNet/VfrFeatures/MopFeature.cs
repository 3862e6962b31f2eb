/*
 * Maps a Mop element of the exchange XML onto MopFeature and feeds two output datasets from the
 * same record. One dataset holds the boundary polygon and the other the definition point. The
 * shared attribute fields list both dataset names. Each geometry getter lists just one, so each
 * dataset receives a single geometry. XML values come in through XmlSerializer bindings in the
 * MopIntTypy namespace. The parent Obec code and both geometries sit inside wrapper elements
 * (MpiObec, MpiGeometrie, MpiDefinicniBod, MpiOriginalniHranice), which XmlIgnore getters flatten,
 * returning null where any level is missing.
 */
namespace RALRARIX.VFR.Xml2DotNet
{
using System;
using System.IO.Compression;
using System.Xml;
using System.Xml.XPath;
using System.Xml.Serialization;
using System.ServiceModel;
using System.Xml.Schema;
using RALRARIX.VFR.Xml2DotNet.Gml;

namespace VfrFeatures {
    /// <summary>
    /// Two OutDataset entries, "Mop" with MultiSurfaceType and "MopDefinicniBod" with PointType,
    /// match the types returned by OriginalniHranice and DefinicniBod.
    /// </summary>
    [RALRARIX.VFR.GdbFeature.Attributes.FeatureName("Mop", "MP")]
    [RALRARIX.VFR.GdbFeature.Attributes.OutDataset("Mop", typeof(RALRARIX.VFR.Xml2DotNet.Gml.MultiSurfaceType), DatasetAliasName = "Území městského obvodu v hlavním městě Praze")]
    [RALRARIX.VFR.GdbFeature.Attributes.OutDataset("MopDefinicniBod", typeof(RALRARIX.VFR.Xml2DotNet.Gml.PointType), DatasetAliasName = "Definiční bod území městského obvodu v hlavním městě Praze")]
    [System.Xml.Serialization.XmlRootAttribute(ElementName = "Mop", Namespace = "urn:cz:isvs:ruian:schemas:VymennyFormatTypy:v1")]
    public class MopFeature : RALRARIX.VFR.GdbFeature.BaseFeature {

        /// <summary>
        /// Listed for both datasets, so each row in either one carries the same Kod; an absent Kod
        /// element leaves it at 0.
        /// </summary>
        [RALRARIX.VFR.GdbFeature.Attributes.FieldInfo(new [] {"MopDefinicniBod", "Mop"}, "LongInt", "Kod", Alias = "Kód MOP"), RALRARIX.VFR.GdbFeature.Attributes.PrimaryKey()]
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "Kod", Namespace = "urn:cz:isvs:ruian:schemas:MopIntTypy:v1")]
        public long Kod { get; set; }
        
        [RALRARIX.VFR.GdbFeature.Attributes.FieldInfo(new[] {"MopDefinicniBod", "Mop"}, "String", "Nazev", Alias = "Název MOP", Length = 48)]
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "Nazev", Namespace = "urn:cz:isvs:ruian:schemas:MopIntTypy:v1")]
        public string Nazev { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(ElementName = "Nespravny", Namespace = "urn:cz:isvs:ruian:schemas:MopIntTypy:v1")]
        public System.Nullable<bool> MpiNespravny { get; set; }
        
        /// <summary>
        /// Null when the Nespravny element is absent, "1" for true and "0" for false.
        /// </summary>
        [RALRARIX.VFR.GdbFeature.Attributes.FieldInfo(new[] {"MopDefinicniBod", "Mop"}, "String", "Nespravny", Alias = "Příznak nesprávnosti", Length = 1), System.Xml.Serialization.XmlIgnore()]
        public string Nespravny {
            get {
                if (!MpiNespravny.HasValue)
                    return null;
                return (MpiNespravny.Value) ? "1" : "0";
            }
        }
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "Obec", Namespace = "urn:cz:isvs:ruian:schemas:MopIntTypy:v1")]
        public RALRARIX.VFR.Xml2DotNet.VfrFeatures.MpiObec MpiObec { get; set; }

        /// <summary>
        /// Returns null if the Obec wrapper is missing; otherwise it returns the inner code, which
        /// may itself be null.
        /// </summary>
        [RALRARIX.VFR.GdbFeature.Attributes.ForeignKey(typeof(RALRARIX.VFR.Xml2DotNet.VfrFeatures.ObecFeature)), RALRARIX.VFR.GdbFeature.Attributes.FieldInfo(new[] {"MopDefinicniBod", "Mop"}, "LongInt", "Obec", Alias = "Nadřazená obec"), System.Xml.Serialization.XmlIgnore()]
        public Nullable<int> Obec
        {
            get { return (MpiObec == null ? null : MpiObec.ObiKod); }
        }

        [RALRARIX.VFR.GdbFeature.Attributes.FieldInfo(new[] {"MopDefinicniBod", "Mop"}, "Date", "PlatiOd", Alias = "Začátek platnosti")]
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "PlatiOd", Namespace = "urn:cz:isvs:ruian:schemas:MopIntTypy:v1")]
        public System.Nullable<System.DateTime> PlatiOd { get; set; }

        [RALRARIX.VFR.GdbFeature.Attributes.FieldInfo(new[] {"MopDefinicniBod", "Mop"}, "Date", "PlatiDo", Alias = "Konec platnosti")]
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "PlatiDo", Namespace = "urn:cz:isvs:ruian:schemas:MopIntTypy:v1")]
        public System.Nullable<System.DateTime> PlatiDo { get; set; }

        [RALRARIX.VFR.GdbFeature.Attributes.FieldInfo(new[] {"MopDefinicniBod", "Mop"}, "Double", "IdTransakce", Alias = "ID transakce v RÚIAN")]
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "IdTransakce", Namespace = "urn:cz:isvs:ruian:schemas:MopIntTypy:v1")]
        public System.Nullable<long> IdTransakce { get; set; }

        [RALRARIX.VFR.GdbFeature.Attributes.FieldInfo(new[] {"MopDefinicniBod", "Mop"}, "Double", "GlobalniIdNavrhuZmeny", Alias = "ID návrhu změny v ISÚI")]
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "GlobalniIdNavrhuZmeny", Namespace = "urn:cz:isvs:ruian:schemas:MopIntTypy:v1")]
        public System.Nullable<long> GlobalniIdNavrhuZmeny { get; set; }

        [RALRARIX.VFR.GdbFeature.Attributes.FieldInfo(new[] {"MopDefinicniBod", "Mop"}, "Date", "DatumVzniku", Alias = "Datum vzniku prvku")]
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "DatumVzniku", Namespace = "urn:cz:isvs:ruian:schemas:MopIntTypy:v1")]
        public System.Nullable<System.DateTime> DatumVzniku { get; set; }

        /// <summary>
        /// One Geometrie element carries both the definition point and the boundary, and either
        /// child may be missing on its own.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "Geometrie", Namespace = "urn:cz:isvs:ruian:schemas:MopIntTypy:v1")]
        public RALRARIX.VFR.Xml2DotNet.VfrFeatures.MpiGeometrie MpiGeometrie { get; set; }

        /// <summary>
        /// Listed only for MopDefinicniBod, so the point geometry goes to that dataset alone.
        /// </summary>
        [RALRARIX.VFR.GdbFeature.Attributes.FieldInfo(new[] {"MopDefinicniBod"}, "Geometry", "DefinicniBod"), System.Xml.Serialization.XmlIgnore()]
        public PointType DefinicniBod
        {
            get
            {
                // Null when either the Geometrie element or its DefinicniBod child is missing;
                // otherwise it returns whatever Point bound, possibly null.
                if (MpiGeometrie == null || MpiGeometrie.DefBod == null) return null;
                return MpiGeometrie.DefBod.Point;
            }
        }
        /// <summary>
        /// Listed only for Mop, so the polygon boundary never goes into the point dataset.
        /// </summary>
        [RALRARIX.VFR.GdbFeature.Attributes.FieldInfo(new[] {"Mop"}, "Geometry", "OriginalniHranice"), System.Xml.Serialization.XmlIgnore()]
        public MultiSurfaceType OriginalniHranice
        {
            get { return (MpiGeometrie == null || MpiGeometrie.HraniceOrig == null ? null : MpiGeometrie.HraniceOrig.MultiSurface); }
        }
    }

    /// <summary>
    /// Each child is bound on its own, so a record can carry a point without a boundary or the
    /// reverse.
    /// </summary>
    public class MpiGeometrie {
        
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "DefinicniBod", Namespace = "urn:cz:isvs:ruian:schemas:MopIntTypy:v1")]
        public MpiDefinicniBod DefBod { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "OriginalniHranice", Namespace = "urn:cz:isvs:ruian:schemas:MopIntTypy:v1")]
        public MpiOriginalniHranice HraniceOrig { get; set; }
    }

    /// <summary>
    /// Same shape as MciObec, but a separate type. Its Kod is matched in the ObecIntTypy namespace.
    /// </summary>
    public class MpiObec {
        
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "Kod", Namespace = "urn:cz:isvs:ruian:schemas:ObecIntTypy:v1")]
        public System.Nullable<int> ObiKod { get; set; }
    }

    public class MpiDefinicniBod {
        
        /// <summary>
        /// Bound only from a GML 3.2 Point element; a point in any other namespace leaves this
        /// null.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "Point", Namespace = "http://www.opengis.net/gml/3.2")]
        public PointType Point { get; set; }
    }

    public class MpiOriginalniHranice {
        
        /// <summary>
        /// Bound only from a GML 3.2 MultiSurface element.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "MultiSurface", Namespace = "http://www.opengis.net/gml/3.2")]
        public MultiSurfaceType MultiSurface { get; set; }
    }
}
}
