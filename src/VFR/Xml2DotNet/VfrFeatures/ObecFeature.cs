/*
 * Maps an Obec element of the exchange XML onto ObecFeature for the single Obec output dataset.
 * Attributes read straight from the ObecIntTypy namespace include the status code, the codes for
 * how a statutory city is divided into MOMC, and the NUTS/LAU code. Some of these carry DomainName
 * values. References to the parent Okres and Pou arrive as wrapper elements (ObiOkres, ObiPou)
 * whose Kod sits in the parent's own namespace. XmlIgnore getters unwrap these into nullable
 * foreign-key codes. The boundary is read from ObiGeometrie through ObiOriginalniHranice to a GML
 * MultiSurfaceType. Every derived getter returns null, rather than throwing, when an element along
 * its path was absent.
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
    /// The root element must be Obec in the VymennyFormatTypy namespace. The one OutDataset with
    /// MultiSurfaceType matches what OriginalniHranice returns.
    /// </summary>
    [RALRARIX.VFR.GdbFeature.Attributes.FeatureName("Obec", "OB")]
    [RALRARIX.VFR.GdbFeature.Attributes.OutDataset("Obec", typeof(RALRARIX.VFR.Xml2DotNet.Gml.MultiSurfaceType), DatasetAliasName = "Území obce/Území vojenského újezdu")]
    [System.Xml.Serialization.XmlRootAttribute(ElementName = "Obec", Namespace = "urn:cz:isvs:ruian:schemas:VymennyFormatTypy:v1")]
    public class ObecFeature : RALRARIX.VFR.GdbFeature.BaseFeature {

        /// <summary>
        /// Primary key for the Obec dataset. Because it is a plain long, a missing Kod element
        /// leaves it at 0 rather than failing deserialization.
        /// </summary>
        [RALRARIX.VFR.GdbFeature.Attributes.FieldInfo(new[] {"Obec"}, "LongInt", "Kod", Alias = "Kód obce"), RALRARIX.VFR.GdbFeature.Attributes.PrimaryKey()]
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "Kod", Namespace = "urn:cz:isvs:ruian:schemas:ObecIntTypy:v1")]
        public long Kod { get; set; }
        
        [RALRARIX.VFR.GdbFeature.Attributes.FieldInfo(new[] {"Obec"}, "String", "Nazev", Alias = "Název obce", Length = 48)]
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "Nazev", Namespace = "urn:cz:isvs:ruian:schemas:ObecIntTypy:v1")]
        public string Nazev { get; set; }

        /// <summary>
        /// Nullable so that a missing Nespravny element stays distinct from false.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "Nespravny", Namespace = "urn:cz:isvs:ruian:schemas:ObecIntTypy:v1")]
        public System.Nullable<bool> ObiNespravny { get; set; }
        
        [RALRARIX.VFR.GdbFeature.Attributes.FieldInfo(new[] {"Obec"}, "String", "Nespravny", Alias = "Příznak nesprávnosti", Length = 1), System.Xml.Serialization.XmlIgnore()]
        public string Nespravny {
            get {
                // Absent flag gives null; otherwise true gives "1" and false gives "0", which fits
                // the one-character field.
                if (!ObiNespravny.HasValue)
                    return null;
                return (ObiNespravny.Value) ? "1" : "0";
            }
        }
        /// <summary>
        /// Read as a nullable int and tied to the CS_STATUS_OBCE domain named on the field. An
        /// absent StatusKod element stays null.
        /// </summary>
        [RALRARIX.VFR.GdbFeature.Attributes.FieldInfo(new[] {"Obec"}, "ShortInt", "StatusKod", Alias = "Status obce", DomainName = "CS_STATUS_OBCE")]
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "StatusKod", Namespace = "urn:cz:isvs:ruian:schemas:ObecIntTypy:v1")]
        public System.Nullable<int> StatusKod { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "Okres", Namespace = "urn:cz:isvs:ruian:schemas:ObecIntTypy:v1")]
        public RALRARIX.VFR.Xml2DotNet.VfrFeatures.ObiOkres ObiOkres { get; set; }

        [RALRARIX.VFR.GdbFeature.Attributes.ForeignKey(typeof(RALRARIX.VFR.Xml2DotNet.VfrFeatures.OkresFeature)), RALRARIX.VFR.GdbFeature.Attributes.FieldInfo(new[] {"Obec"}, "ShortInt", "Okres", Alias = "Nadřazený okres"), System.Xml.Serialization.XmlIgnore()]
        public Nullable<int> Okres
        {
            // Null when the Okres wrapper is missing. If the wrapper is present but its Kod did
            // not bind in the OkresIntTypy namespace, OkiKod is null and so is the result.
            get { return (ObiOkres == null ? null : ObiOkres.OkiKod); }
        }
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "Pou", Namespace = "urn:cz:isvs:ruian:schemas:ObecIntTypy:v1")]
        public RALRARIX.VFR.Xml2DotNet.VfrFeatures.ObiPou ObiPou { get; set; }

        [RALRARIX.VFR.GdbFeature.Attributes.ForeignKey(typeof(RALRARIX.VFR.Xml2DotNet.VfrFeatures.PouFeature)), RALRARIX.VFR.GdbFeature.Attributes.FieldInfo(new[] {"Obec"}, "ShortInt", "Pou", Alias = "Nadřazený POU"), System.Xml.Serialization.XmlIgnore()]
        public Nullable<int> Pou
        {
            // Same unwrapping as Okres, reading PouKod from the Pou wrapper.
            get { return (ObiPou == null ? null : ObiPou.PouKod); }
        }

        [RALRARIX.VFR.GdbFeature.Attributes.FieldInfo(new[] {"Obec"}, "Date", "PlatiOd", Alias = "Začátek platnosti")]
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "PlatiOd", Namespace = "urn:cz:isvs:ruian:schemas:ObecIntTypy:v1")]
        public System.Nullable<System.DateTime> PlatiOd { get; set; }
        
        [RALRARIX.VFR.GdbFeature.Attributes.FieldInfo(new[] {"Obec"}, "Date", "PlatiDo", Alias = "Konec platnosti")]
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "PlatiDo", Namespace = "urn:cz:isvs:ruian:schemas:ObecIntTypy:v1")]
        public System.Nullable<System.DateTime> PlatiDo { get; set; }
        
        [RALRARIX.VFR.GdbFeature.Attributes.FieldInfo(new[] {"Obec"}, "Double", "IdTransakce", Alias = "ID transakce v RÚIAN")]
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "IdTransakce", Namespace = "urn:cz:isvs:ruian:schemas:ObecIntTypy:v1")]
        public System.Nullable<long> IdTransakce { get; set; }
        
        [RALRARIX.VFR.GdbFeature.Attributes.FieldInfo(new[] {"Obec"}, "Double", "GlobalniIdNavrhuZmeny", Alias = "ID návrhu změny v ISÚI")]
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "GlobalniIdNavrhuZmeny", Namespace = "urn:cz:isvs:ruian:schemas:ObecIntTypy:v1")]
        public System.Nullable<long> GlobalniIdNavrhuZmeny { get; set; }
        
        /// <summary>
        /// This code and CleneniSMTypKod are read as nullable shorts, each tied to its own
        /// DomainName. They stay null for an Obec whose XML lacks these elements.
        /// </summary>
        [RALRARIX.VFR.GdbFeature.Attributes.FieldInfo(new[] {"Obec"}, "ShortInt", "CleneniSMRozsahKod", Alias = "Rozsah členění statutárního města na MOMC", DomainName = "CS_CLENENI_SM_ROZSAH")]
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "CleneniSMRozsahKod", Namespace = "urn:cz:isvs:ruian:schemas:ObecIntTypy:v1")]
        public System.Nullable<short> CleneniSMRozsahKod { get; set; }
        
        [RALRARIX.VFR.GdbFeature.Attributes.FieldInfo(new[] {"Obec"}, "ShortInt", "CleneniSMTypKod", Alias = "Typ MOMC, na něž je statutární město rozčleněno", DomainName = "CS_CLENENI_SM_TYP")]
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "CleneniSMTypKod", Namespace = "urn:cz:isvs:ruian:schemas:ObecIntTypy:v1")]
        public System.Nullable<short> CleneniSMTypKod { get; set; }
        
        /// <summary>
        /// Kept as a string limited to 12 characters in the dataset field.
        /// </summary>
        [RALRARIX.VFR.GdbFeature.Attributes.FieldInfo(new[] {"Obec"}, "String", "NutsLau", Alias = "Kód územního celku v NUTS / LAU", Length = 12)]
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "NutsLau", Namespace = "urn:cz:isvs:ruian:schemas:ObecIntTypy:v1")]
        public string NutsLau { get; set; }

        [RALRARIX.VFR.GdbFeature.Attributes.FieldInfo(new[] {"Obec"}, "Date", "DatumVzniku", Alias = "Datum vzniku prvku")]
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "DatumVzniku", Namespace = "urn:cz:isvs:ruian:schemas:ObecIntTypy:v1")]
        public System.Nullable<System.DateTime> DatumVzniku { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(ElementName = "Geometrie", Namespace = "urn:cz:isvs:ruian:schemas:ObecIntTypy:v1")]
        public RALRARIX.VFR.Xml2DotNet.VfrFeatures.ObiGeometrie ObiGeometrie { get; set; }

        /// <summary>
        /// Feeds the Obec dataset's polygon geometry.
        /// </summary>
        [RALRARIX.VFR.GdbFeature.Attributes.FieldInfo(new[] {"Obec"}, "Geometry", "OriginalniHranice"), System.Xml.Serialization.XmlIgnore()]
        public MultiSurfaceType OriginalniHranice
        {
            // Null when either the Geometrie element or its OriginalniHranice child is missing, so
            // no null check is needed on each level.
            get { return (ObiGeometrie == null || ObiGeometrie.HraniceOrig == null ? null : ObiGeometrie.HraniceOrig.MultiSurface); }
        }
    }

    /// <summary>
    /// Its Kod binds only in the OkresIntTypy namespace; otherwise OkiKod stays null.
    /// </summary>
    public class ObiOkres {
        
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "Kod", Namespace = "urn:cz:isvs:ruian:schemas:OkresIntTypy:v1")]
        public System.Nullable<int> OkiKod { get; set; }
    }

    public class ObiPou {
        
        /// <summary>
        /// Matched in the PouIntTypy namespace.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "Kod", Namespace = "urn:cz:isvs:ruian:schemas:PouIntTypy:v1")]
        public System.Nullable<int> PouKod { get; set; }
    }

    public class ObiGeometrie {
        
        /// <summary>
        /// IsNullable lets an OriginalniHranice element marked xsi:nil come through as null, which
        /// OriginalniHranice on the feature then reports as null.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "OriginalniHranice", Namespace = "urn:cz:isvs:ruian:schemas:ObecIntTypy:v1", IsNullable = true)]
        public ObiOriginalniHranice HraniceOrig { get; set; }
    }

    public class ObiOriginalniHranice {
        
        /// <summary>
        /// Bound only from a GML 3.2 MultiSurface element; any other boundary element leaves this
        /// null.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "MultiSurface", Namespace = "http://www.opengis.net/gml/3.2")]
        public MultiSurfaceType MultiSurface { get; set; }
    }
}
}
