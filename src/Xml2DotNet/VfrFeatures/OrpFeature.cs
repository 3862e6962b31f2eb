/*
 * Describes one Orp record read by System.Xml.Serialization and flattens it into field values for
 * the "Orp" output dataset. Raw values land in the XmlElement properties and in the nested wrapper
 * types OpiOkres and OpiGeometrie. The XmlIgnore getters turn those into FieldInfo fields: the
 * parent district code from OpiOkres.OkiKod, the boundary from
 * OpiGeometrie.HraniceOrig.MultiSurface, and the Nespravny flag as text. SpravniObecKod, the dates
 * and the IDs are mapped directly with no derived form. The getters hold no state and only reflect
 * what deserialization put into the backing properties.
 */
using RALRARIX.GdbFeature;
using RALRARIX.GdbFeature.Attributes;
using RALRARIX.Xml2DotNet.Gml;
using System;
using System.Xml.Serialization;

namespace RALRARIX.Xml2DotNet.VfrFeatures
{
    /// <summary>
    /// Orp
    /// </summary>
    [FeatureName("Orp", "OP")]
    [OutDataset("Orp", typeof(MultiSurfaceType), DatasetAliasName = "Orp")]
    [XmlRoot(ElementName = "Orp",
        Namespace ="urn:cz:isvs:ruian:schemas:VymennyFormatTypy:v1")]
    public class OrpFeature : BaseFeature
    {
        /// <summary>
        /// Kód ORP
        /// </summary>
        [PrimaryKey]
        [FieldInfo(new[] { "Orp" }, FieldTypes.LongInt, "Kod", Alias = "Kód ORP")]
        [XmlElement(ElementName="Kod", Namespace ="urn:cz:isvs:ruian:schemas:OrpIntTypy:v1")]
        public long Kod { get; set; }

        /// <summary>
        /// Název ORP
        /// </summary>
        [FieldInfo(new[] { "Orp" }, FieldTypes.String, "Nazev", Alias = "Název ORP", Length = 48)]
        [XmlElement(ElementName = "Nazev", Namespace = "urn:cz:isvs:ruian:schemas:OrpIntTypy:v1")]
        public string Nazev { get; set; }

        /// <summary>
        /// Příznak nesprávnosti záznamu
        /// </summary>
        [XmlElement(ElementName = "Nespravny", Namespace = "urn:cz:isvs:ruian:schemas:OrpIntTypy:v1")]
        public bool? OpiNespravny { get; set; }

        /// <summary>
        /// Příznak nesprávnosti
        /// </summary>
        [FieldInfo(new[] { "Orp" }, FieldTypes.String, "Nespravny", Alias = "Příznak nesprávnosti", Length = 1)]
        [XmlIgnore]
        public string Nespravny
        {
            // Turns the nullable OpiNespravny flag into the one-character text field declared in
            // FieldInfo. For example, an element value of false gives "0".
            get
            {
                // Only an absent Nespravny element yields null, so an unknown flag is kept apart
                // from an explicit false.
                if (!OpiNespravny.HasValue)
                    return null;
                else
                    return OpiNespravny.Value ? "1" : "0";
            }
        }

        /// <summary>
        /// Kód správní obce
        /// </summary>
        [FieldInfo(new[] { "Orp" }, FieldTypes.LongInt, "SpravniObecKod", Alias = "Kód správní obce")]
        [XmlElement(ElementName = "SpravniObecKod", Namespace = "urn:cz:isvs:ruian:schemas:OrpIntTypy:v1")]
        public long? SpravniObecKod { get; set; }

        /// <summary>
        /// Nadřazený okres
        /// </summary>
        [XmlElement(ElementName = "Okres", Namespace = "urn:cz:isvs:ruian:schemas:OrpIntTypy:v1")]
        public OpiOkres OpiOkres { get; set; }
        /// <summary>
        /// Nadřazený okres
        /// </summary>
        [ForeignKey(typeof(OkresFeature))]
        [FieldInfo(new[] { "Orp" }, FieldTypes.ShortInt, "Okres", Alias = "Nadřazený okres")]
        [XmlIgnore]
        public int? Okres
        {
            // Exposes the nested Okres/Kod value as the ForeignKey field pointing at OkresFeature.
            // It is null when the Okres element or its Kod child is missing, because the
            // null-conditional stops at a null OpiOkres. The Kod element is read in the Okres
            // schema namespace, not the Orp one, which is why it sits in its own wrapper class.
            get { return OpiOkres?.OkiKod; }
        }

        /// <summary>
        /// Začátek platnosti
        /// </summary>
        [FieldInfo(new[] { "Orp" }, FieldTypes.Date, "PlatiOd", Alias = "Začátek platnosti")]
        [XmlElement(ElementName = "PlatiOd", Namespace = "urn:cz:isvs:ruian:schemas:OrpIntTypy:v1")]
        public DateTime? PlatiOd { get; set; }

        /// <summary>
        /// Konec platnosti
        /// </summary>
        [FieldInfo(new[] { "Orp" }, FieldTypes.Date, "PlatiDo", Alias = "Konec platnosti")]
        [XmlElement(ElementName = "PlatiDo", Namespace = "urn:cz:isvs:ruian:schemas:OrpIntTypy:v1")]
        public DateTime? PlatiDo { get; set; }

        /// <summary>
        /// ID transakce v RÚIAN
        /// </summary>
        [FieldInfo(new[] { "Orp" }, FieldTypes.Double, "IdTransakce", Alias = "ID transakce v RÚIAN")]
        [XmlElement(ElementName = "IdTransakce", Namespace = "urn:cz:isvs:ruian:schemas:OrpIntTypy:v1")]
        public long? IdTransakce { get; set; }

        /// <summary>
        /// ID návrhu změny v ISÚI
        /// </summary>
        [FieldInfo(new[] { "Orp" }, FieldTypes.Double, "GlobalniIdNavrhuZmeny", Alias = "ID návrhu změny v ISÚI")]
        [XmlElement(ElementName = "GlobalniIdNavrhuZmeny",
            Namespace = "urn:cz:isvs:ruian:schemas:OrpIntTypy:v1")]
        public long? GlobalniIdNavrhuZmeny { get; set; }

        /// <summary>
        /// Datum vzniku prvku
        /// </summary>
        [FieldInfo(new[] { "Orp" }, FieldTypes.Date, "DatumVzniku", Alias = "Datum vzniku prvku")]
        [XmlElement(ElementName = "DatumVzniku", Namespace = "urn:cz:isvs:ruian:schemas:OrpIntTypy:v1")]
        public DateTime? DatumVzniku { get; set; }

        /// <summary>
        /// Geometrie
        /// </summary>
        [XmlElement(ElementName = "Geometrie",
            Namespace = "urn:cz:isvs:ruian:schemas:OrpIntTypy:v1")]
        public OpiGeometrie OpiGeometrie { get; set; }
        /// <summary>
        /// Originální hranice
        /// </summary>
        [XmlIgnore]
        [FieldInfo(new[] { "Orp" }, FieldTypes.Geometry, "OriginalniHranice")]
        public MultiSurfaceType OriginalniHranice
        {
            // Hands out the MultiSurface held two wrappers deep, Geometrie then OriginalniHranice,
            // as the dataset's geometry field.
            get 
            {
                // Checks both the Geometrie wrapper and the nullable OriginalniHranice element.
                // With IsNullable = true, an xsi:nil boundary deserializes to a null HraniceOrig,
                // and the getter returns null. A wrapper lacking its MultiSurface child also
                // yields null.
                if (OpiGeometrie?.HraniceOrig != null)
                    return OpiGeometrie.HraniceOrig.MultiSurface;
                else
                    return null;
            }
        }
    }

    /// <summary>
    /// Okres
    /// </summary>
    public class OpiOkres
    {
        /// <summary>
        /// Kód
        /// </summary>
        [XmlElement(ElementName = "Kod", Namespace = "urn:cz:isvs:ruian:schemas:OkresIntTypy:v1")]
        public int? OkiKod { get; set; }
    }
    /// <summary>
    /// Geometrie
    /// </summary>
    public class OpiGeometrie
    {
        /// <summary>
        /// Originální hranice
        /// </summary>
        [XmlElement(ElementName = "OriginalniHranice", Namespace = "urn:cz:isvs:ruian:schemas:OrpIntTypy:v1",
            IsNullable = true)]
        public OpiOriginalniHranice HraniceOrig { get; set; }
    }
    /// <summary>
    /// Originální hranice
    /// </summary>
    public class OpiOriginalniHranice
    {
        /// <summary>
        /// MultiSurface
        /// </summary>
        [XmlElement(ElementName = "MultiSurface", Namespace = "http://www.opengis.net/gml/3.2")]
        public MultiSurfaceType MultiSurface { get; set; }
    }
}
