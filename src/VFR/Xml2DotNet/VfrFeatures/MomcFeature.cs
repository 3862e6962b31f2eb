/*
 * Maps a Momc element of the exchange XML onto MomcFeature through XmlSerializer attributes, and
 * exposes flat, read-only values for the Momc output dataset. Plain values such as Kod, Nazev and
 * the dates bind straight from child elements in the MomcIntTypy namespace. Links to the parent
 * Mop, Obec and SpravniObvod arrive as wrapper elements (MciMop, MciObec, MciSpravniObvod), each
 * holding a Kod in that unit's own namespace. The XmlIgnore getters unwrap these into nullable
 * codes marked as foreign keys, and walk MciGeometrie down to a GML MultiSurfaceType. The getters
 * hold no state and recompute on every read from whatever the serializer filled in.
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
    /// The root element is matched in the VymennyFormatTypy namespace, while every child element
    /// below uses MomcIntTypy, so both namespaces must match for a Momc element to bind. The single
    /// OutDataset declares MultiSurfaceType geometry, which is the type OriginalniHranice returns.
    /// </summary>
    [RALRARIX.VFR.GdbFeature.Attributes.FeatureName("Momc", "MC")]
    [RALRARIX.VFR.GdbFeature.Attributes.OutDataset("Momc", typeof(RALRARIX.VFR.Xml2DotNet.Gml.MultiSurfaceType), DatasetAliasName = "Území městského obvodu a městské části územně členěného statutárního města")]
    [System.Xml.Serialization.XmlRootAttribute(ElementName = "Momc", Namespace = "urn:cz:isvs:ruian:schemas:VymennyFormatTypy:v1")]
    public class MomcFeature : RALRARIX.VFR.GdbFeature.BaseFeature {

        /// <summary>
        /// Kod is a non-nullable long, so a Momc element without Kod still deserializes, with Kod
        /// left at 0.
        /// </summary>
        [RALRARIX.VFR.GdbFeature.Attributes.FieldInfo(new[] {"Momc"}, "LongInt", "Kod", Alias = "Kód MOMC"), RALRARIX.VFR.GdbFeature.Attributes.PrimaryKey()]
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "Kod", Namespace = "urn:cz:isvs:ruian:schemas:MomcIntTypy:v1")]
        public long Kod { get; set; }
        
        [RALRARIX.VFR.GdbFeature.Attributes.FieldInfo(new[] {"Momc"}, "String", "Nazev", Alias = "Název MOMC", Length = 48)]
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "Nazev", Namespace = "urn:cz:isvs:ruian:schemas:MomcIntTypy:v1")]
        public string Nazev { get; set; }

        /// <summary>
        /// The raw flag is nullable so that a missing Nespravny element can be told apart from an
        /// explicit false.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "Nespravny", Namespace = "urn:cz:isvs:ruian:schemas:MomcIntTypy:v1")]
        public System.Nullable<bool> MciNespravny { get; set; }
        
        /// <summary>
        /// Turns the tri-state XML flag into a one-character string that fits Length = 1: absent
        /// gives null, true gives "1" and false gives "0".
        /// </summary>
        [RALRARIX.VFR.GdbFeature.Attributes.FieldInfo(new[] {"Momc"}, "String", "Nespravny", Alias = "Příznak nesprávnosti", Length = 1), System.Xml.Serialization.XmlIgnore()]
        public string Nespravny {
            get {
                if (!MciNespravny.HasValue)
                    return null;
                return (MciNespravny.Value) ? "1" : "0";
            }
        }
        /// <summary>
        /// The wrapper exists only because the XML nests the parent code inside a Mop element; the
        /// Mop property reads the code back out of it.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "Mop", Namespace = "urn:cz:isvs:ruian:schemas:MomcIntTypy:v1")]
        public RALRARIX.VFR.Xml2DotNet.VfrFeatures.MciMop MciMop { get; set; }

        [RALRARIX.VFR.GdbFeature.Attributes.ForeignKey(typeof(RALRARIX.VFR.Xml2DotNet.VfrFeatures.MopFeature)), RALRARIX.VFR.GdbFeature.Attributes.FieldInfo(new[] {"Momc"}, "ShortInt", "Mop", Alias = "Nadřazený MOP"), System.Xml.Serialization.XmlIgnore()]
        public Nullable<int> Mop
        {
            // Null when the Mop element was absent. When it is present, this returns MpiKod as
            // read, which is itself null if the inner Kod did not bind. For example, a Mop wrapper
            // holding Kod 5 gives 5.
            get { return (MciMop == null ? null : MciMop.MpiKod); }
        }
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "Obec", Namespace = "urn:cz:isvs:ruian:schemas:MomcIntTypy:v1")]
        public RALRARIX.VFR.Xml2DotNet.VfrFeatures.MciObec MciObec { get; set; }

        [RALRARIX.VFR.GdbFeature.Attributes.ForeignKey(typeof(RALRARIX.VFR.Xml2DotNet.VfrFeatures.ObecFeature)), RALRARIX.VFR.GdbFeature.Attributes.FieldInfo(new[] {"Momc"}, "LongInt", "Obec", Alias = "Nadřazená obec"), System.Xml.Serialization.XmlIgnore()]
        public Nullable<int> Obec
        {
            // Same unwrapping as Mop: a missing Obec wrapper or a missing inner Kod both give
            // null.
            get { return (MciObec == null ? null : MciObec.ObiKod); }
        }
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "SpravniObvod", Namespace = "urn:cz:isvs:ruian:schemas:MomcIntTypy:v1")]
        public RALRARIX.VFR.Xml2DotNet.VfrFeatures.MciSpravniObvod MciSpravniObvod { get; set; }

        [RALRARIX.VFR.GdbFeature.Attributes.ForeignKey(typeof(RALRARIX.VFR.Xml2DotNet.VfrFeatures.SpravniObvodFeature)), RALRARIX.VFR.GdbFeature.Attributes.FieldInfo(new[] {"Momc"}, "ShortInt", "SpravniObvod", Alias = "Správní obvod"), System.Xml.Serialization.XmlIgnore()]
        public Nullable<int> SpravniObvod
        {
            // Same unwrapping for the SpravniObvod wrapper.
            get { return (MciSpravniObvod == null ? null : MciSpravniObvod.SpiKod); }
        }

        /// <summary>
        /// Nullable, so an absent validity bound stays null rather than becoming DateTime.MinValue.
        /// </summary>
        [RALRARIX.VFR.GdbFeature.Attributes.FieldInfo(new[] {"Momc"}, "Date", "PlatiOd", Alias = "Začátek platnosti")]
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "PlatiOd", Namespace = "urn:cz:isvs:ruian:schemas:MomcIntTypy:v1")]
        public System.Nullable<System.DateTime> PlatiOd { get; set; }
        
        [RALRARIX.VFR.GdbFeature.Attributes.FieldInfo(new[] {"Momc"}, "Date", "PlatiDo", Alias = "Konec platnosti")]
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "PlatiDo", Namespace = "urn:cz:isvs:ruian:schemas:MomcIntTypy:v1")]
        public System.Nullable<System.DateTime> PlatiDo { get; set; }
        
        [RALRARIX.VFR.GdbFeature.Attributes.FieldInfo(new[] {"Momc"}, "Double", "IdTransakce", Alias = "ID transakce v RÚIAN")]
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "IdTransakce", Namespace = "urn:cz:isvs:ruian:schemas:MomcIntTypy:v1")]
        public System.Nullable<long> IdTransakce { get; set; }
        
        [RALRARIX.VFR.GdbFeature.Attributes.FieldInfo(new[] {"Momc"}, "Double", "GlobalniIdNavrhuZmeny", Alias = "ID návrhu změny v ISÚI")]
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "GlobalniIdNavrhuZmeny", Namespace = "urn:cz:isvs:ruian:schemas:MomcIntTypy:v1")]
        public System.Nullable<long> GlobalniIdNavrhuZmeny { get; set; }
        
        [RALRARIX.VFR.GdbFeature.Attributes.FieldInfo(new[] {"Momc"}, "Date", "DatumVzniku", Alias = "Datum vzniku prvku")]
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "DatumVzniku", Namespace = "urn:cz:isvs:ruian:schemas:MomcIntTypy:v1")]
        public System.Nullable<System.DateTime> DatumVzniku { get; set; }

        /// <summary>
        /// Holds only the wrapper element; OriginalniHranice reads the actual boundary through it.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "Geometrie", Namespace = "urn:cz:isvs:ruian:schemas:MomcIntTypy:v1")]
        public RALRARIX.VFR.Xml2DotNet.VfrFeatures.MciGeometrie MciGeometrie { get; set; }

        [RALRARIX.VFR.GdbFeature.Attributes.FieldInfo(new[] {"Momc"}, "Geometry", "OriginalniHranice"), System.Xml.Serialization.XmlIgnore()]
        public MultiSurfaceType OriginalniHranice
        {
            // Checks both wrapper levels, so a missing Geometrie element or a missing
            // OriginalniHranice element gives null instead of throwing.
            get { return (MciGeometrie == null || MciGeometrie.HraniceOrig == null ? null : MciGeometrie.HraniceOrig.MultiSurface); }
        }
    }

    /// <summary>
    /// Kod here is matched in the ObecIntTypy namespace, not MomcIntTypy. A Kod written in the Momc
    /// namespace inside Obec would not bind, and ObiKod would stay null.
    /// </summary>
    public class MciObec {
        
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "Kod", Namespace = "urn:cz:isvs:ruian:schemas:ObecIntTypy:v1")]
        public System.Nullable<int> ObiKod { get; set; }
    }

    public class MciMop {
        
        /// <summary>
        /// Matched in the MopIntTypy namespace.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "Kod", Namespace = "urn:cz:isvs:ruian:schemas:MopIntTypy:v1")]
        public System.Nullable<int> MpiKod { get; set; }
    }

    public class MciSpravniObvod {
        
        /// <summary>
        /// Matched in the SpravObvIntTypy namespace.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "Kod", Namespace = "urn:cz:isvs:ruian:schemas:SpravObvIntTypy:v1")]
        public System.Nullable<int> SpiKod { get; set; }
    }

    public class MciGeometrie {
        
        /// <summary>
        /// With IsNullable set, an OriginalniHranice element marked xsi:nil deserializes to null,
        /// and OriginalniHranice on the feature then returns null.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "OriginalniHranice", Namespace = "urn:cz:isvs:ruian:schemas:MomcIntTypy:v1", IsNullable = true)]
        public MciOriginalniHranice HraniceOrig { get; set; }
    }

    public class MciOriginalniHranice {
        
        /// <summary>
        /// The MultiSurface element must be in the GML 3.2 namespace to bind.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "MultiSurface", Namespace = "http://www.opengis.net/gml/3.2")]
        public MultiSurfaceType MultiSurface { get; set; }
    }
}
}
