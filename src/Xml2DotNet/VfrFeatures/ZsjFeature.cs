/*
 * Maps a Zsj element of the exchange-format XML through XmlSerializer and exposes flattened
 * XmlIgnore properties for the Zsj output dataset. Most child values come from the ZsjIntTypy
 * namespace. The parent KatastralniUzemi code comes from KatUzIntTypy and the boundary from GML
 * 3.2, and both nested elements land in the ZsjKatastralniUzemi and ZjiGeometrie wrappers. The
 * Nespravny, KatastralniUzemi and OriginalniHranice getters recompute from those objects on each
 * call, so no extra step after deserialization is needed for them to hold values.
 */
using System;
using RALRARIX.GdbFeature.Attributes;
using System.Xml.Serialization;
using RALRARIX.Xml2DotNet.Gml;

namespace RALRARIX.Xml2DotNet.VfrFeatures
{
    [OutDataset("Zsj", typeof(MultiSurfaceType), DatasetAliasName = "Základní sídelní jednotka")]
    [FeatureName("Zsj", "ZSJ")]
    [XmlRoot(ElementName = "Zsj", Namespace = "urn:cz:isvs:ruian:schemas:VymennyFormatTypy:v1")]
    public class ZsjFeature : GdbFeature.BaseFeature
    {
        /// <summary>
        /// Not nullable, so a record without a Kod element deserializes with 0.
        /// </summary>
        [FieldInfo(new[] { "Zsj" }, FieldTypes.LongInt, "Kod", Alias = "Kód ZSJ"), PrimaryKey]
        [XmlElement(ElementName = "Kod", Namespace = "urn:cz:isvs:ruian:schemas:ZsjIntTypy:v1")]
        public long Kod { get; set; }

        [FieldInfo(new[] { "Zsj" }, FieldTypes.String, "Nazev", Alias = "Název ZSJ", Length = 48)]
        [XmlElement(ElementName = "Nazev", Namespace = "urn:cz:isvs:ruian:schemas:ZsjIntTypy:v1")]
        public string Nazev { get; set; }
        /// <summary>
        /// Raw flag, exposed to the output only through the Nespravny string below.
        /// </summary>
        [XmlElement(ElementName = "Nespravny", Namespace = "urn:cz:isvs:ruian:schemas:ZsjIntTypy:v1")]
        public bool? ZjiNespravny { get; set; }
        [FieldInfo(new[] { "Zsj" }, FieldTypes.String, "Nespravny", Alias = "Příznak nesprávnosti", Length = 1)]
        [XmlIgnore]
        public string Nespravny
        {
            get
            {
                // Tri-state mapping onto a one-character field: null when the element is absent,
                // "1" for true, "0" for false.
                if (!ZjiNespravny.HasValue)
                {
                    return null;
                }
                return ZjiNespravny.Value ? "1" : "0";
            }
        }
        [XmlElement(ElementName = "KatastralniUzemi", Namespace = "urn:cz:isvs:ruian:schemas:ZsjIntTypy:v1")]
        public ZsjKatastralniUzemi ZsjKatastralniUzemi { get; set; }

        /// <summary>
        /// Returns KuiKod from the nested element, or null when KatastralniUzemi or its inner Kod
        /// is missing. For example, a Kod of 600001 inside KatastralniUzemi yields 600001.
        /// </summary>
        [FieldInfo(new[] { "Zsj" }, FieldTypes.LongInt, "KatastralniUzemi", Alias = "Nadřazené katastrální území"),
        ForeignKey(typeof(KatastralniUzemiFeature))]
        [XmlIgnore]
        public int? KatastralniUzemi
        {
            get
            {
                if (ZsjKatastralniUzemi != null)
                {
                    return ZsjKatastralniUzemi.KuiKod;
                }
                return null;
            }
        }

        [FieldInfo(new[] { "Zsj" }, FieldTypes.Date, "PlatiOd", Alias = "Začátek platnosti")]
        [XmlElement(ElementName = "PlatiOd", Namespace = "urn:cz:isvs:ruian:schemas:ZsjIntTypy:v1")]
        public DateTime? PlatiOd { get; set; }

        [FieldInfo(new[] { "Zsj" }, FieldTypes.Date, "PlatiDo", Alias = "Konec platnosti")]
        [XmlElement(ElementName = "PlatiDo", Namespace = "urn:cz:isvs:ruian:schemas:ZsjIntTypy:v1")]
        public DateTime? PlatiDo { get; set; }

        [FieldInfo(new[] { "Zsj" }, FieldTypes.Double, "IdTransakce", Alias = "ID transakce v RÚIAN")]
        [XmlElement(ElementName = "IdTransakce", Namespace = "urn:cz:isvs:ruian:schemas:ZsjIntTypy:v1")]
        public long? IdTransakce { get; set; }

        [FieldInfo(new[] { "Zsj" }, FieldTypes.Double, "GlobalniIdNavrhuZmeny", Alias = "ID návrhu změny v ISÚI")]
        [XmlElement(ElementName = "GlobalniIdNavrhuZmeny", Namespace = "urn:cz:isvs:ruian:schemas:ZsjIntTypy:v1")]
        public long? GlobalniIdNavrhuZmeny { get; set; }
        /// <summary>
        /// Read as double?, so a fractional Vymera is kept as is and a missing element gives null.
        /// </summary>
        [FieldInfo(new[] { "Zsj" }, FieldTypes.Double, "Vymera", Alias = "Výměra ZSJ v m2")]
        [XmlElement(ElementName = "Vymera", Namespace = "urn:cz:isvs:ruian:schemas:ZsjIntTypy:v1")]
        public double? Vymera
        { get; set; }
        /// <summary>
        /// Read as short?, and a missing element gives null; FieldInfo names the CE_CHARAKTER_ZSJ
        /// domain for the output field.
        /// </summary>
        [FieldInfo(new[] { "Zsj" }, FieldTypes.ShortInt, "CharakterZsjKod", Alias = "Převažující charakter využití ZSJ", DomainName = "CE_CHARAKTER_ZSJ")]
        [XmlElement(ElementName = "CharakterZsjKod", Namespace = "urn:cz:isvs:ruian:schemas:ZsjIntTypy:v1")]
        public short? CharakterZsjKod { get; set; }
        [FieldInfo(new[] { "Zsj" }, FieldTypes.Date, "DatumVzniku", Alias = "Datum vzniku prvku")]
        [XmlElement(ElementName = "DatumVzniku", Namespace = "urn:cz:isvs:ruian:schemas:ZsjIntTypy:v1")]
        public DateTime? DatumVzniku { get; set; }
        [XmlElement(ElementName = "Geometrie", Namespace = "urn:cz:isvs:ruian:schemas:ZsjIntTypy:v1")]
        public ZjiGeometrie ZjiGeometrie
        { get; set; }
        [FieldInfo(new[] { "Zsj" }, FieldTypes.Geometry, "OriginalniHranice")]
        [XmlIgnore]
        public MultiSurfaceType OriginalniHranice
        {
            get {
                // Covers a missing Geometrie, a missing OriginalniHranice and an xsi:nil
                // OriginalniHranice; each returns null instead of throwing.
                if (ZjiGeometrie?.HraniceOrig != null)
                {
                    return ZjiGeometrie.HraniceOrig.MultiSurface;
                }
                return null;
            }
        }

    }

    /// <summary>
    /// Wrapper for the nested Kod in the KatUzIntTypy namespace; a Kod in another namespace is not
    /// bound and leaves KuiKod null.
    /// </summary>
    public class ZsjKatastralniUzemi
    {
        [XmlElement(ElementName = "Kod", Namespace = "urn:cz:isvs:ruian:schemas:KatUzIntTypy:v1")]
        public int? KuiKod
        { get; set; }
    }

    public class ZjiGeometrie
    {
        /// <summary>
        /// IsNullable = true lets an xsi:nil OriginalniHranice deserialize to null, which the
        /// OriginalniHranice getter then passes on as a null geometry.
        /// </summary>
        [XmlElement(ElementName = "OriginalniHranice", Namespace = "urn:cz:isvs:ruian:schemas:ZsjIntTypy:v1", IsNullable = true)]
        public ZjiOriginalniHranice HraniceOrig
        { get; set; }
    }

    public class ZjiOriginalniHranice
    {
        [XmlElement(ElementName = "MultiSurface", Namespace = "http://www.opengis.net/gml/3.2")]
        public MultiSurfaceType MultiSurface
        { get; set; }

    }
}
