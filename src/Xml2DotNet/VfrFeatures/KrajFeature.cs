/*
 * Maps a region ("Kraj") element of the exchange-format XML onto an object through XmlSerializer
 * attributes, and describes the columns of the "Kraj" output dataset through FieldInfo attributes.
 * Nested or raw values are deserialized into helper objects or properties that are marked only for
 * XML: the invalidity flag, the parent state code and the boundary geometry. Read-only properties
 * marked XmlIgnore then flatten those values into column values. The serializer skips them, so
 * they are only meaningful after parsing has filled the helpers.
 */
namespace RALRARIX.Xml2DotNet.VfrFeatures
{
    using System;
    using System.Xml;
    using RALRARIX.Xml2DotNet.Gml;

    using RALRARIX.GdbFeature;
    using RALRARIX.GdbFeature.Attributes;
    using System.Xml.Serialization;
    
    [FeatureName("Kraj", "KR")]
    [OutDataset("Kraj", typeof(MultiSurfaceType), DatasetAliasName = "Kraj")]
    [XmlRoot(ElementName = "Kraj", Namespace = "urn:cz:isvs:ruian:schemas:VymennyFormatTypy:v1")]
    public class KrajFeature : BaseFeature
    {
        [PrimaryKey]
        [FieldInfo(new[] { "Kraj" }, "LongInt", "Kod", Alias = "Kód kraje 1960")]
        [XmlElement(ElementName = "Kod", Namespace = "urn:cz:isvs:ruian:schemas:KrajIntTypy:v1")]
        public long Kod { get; set; }

        [FieldInfo(new[] { "Kraj" }, "String", "Nazev", Alias = "Název kraje 1960", Length = 48)]
        [XmlElement(ElementName = "Nazev", Namespace = "urn:cz:isvs:ruian:schemas:KrajIntTypy:v1")]
        public string Nazev { get; set; }

        /// <summary>
        /// Holds the raw boolean from the XML. It has no FieldInfo, so it reaches the output only
        /// through Nespravny below.
        /// </summary>
        [XmlElement(ElementName = "Nespravny", Namespace = "urn:cz:isvs:ruian:schemas:KrajIntTypy:v1")]
        public bool? KriNespravny { get; set; }

        [FieldInfo(new[] { "Kraj" }, "String", "Nespravny", Alias = "Příznak nesprávnosti", Length = 1)]
        [XmlIgnore]
        public string Nespravny
        {
            get
            {
                // A missing element leaves the flag null, and the column then gets null rather
                // than "0". True maps to "1" and false to "0", which fits the one-character
                // length.
                if (!KriNespravny.HasValue)
                    return null;

                return KriNespravny.Value ? "1" : "0";
            }
        }

        /// <summary>
        /// Only the nested state code is read from here. Stat exposes it as the foreign key to
        /// StatFeature.
        /// </summary>
        [XmlElement(ElementName = "Stat", Namespace = "urn:cz:isvs:ruian:schemas:KrajIntTypy:v1")]
        public KriStat KriStat { get; set; }

        [ForeignKey(typeof(StatFeature))]
        [FieldInfo(new[] { "Kraj" }, "ShortInt", "Stat", Alias = "Nadřazený stát")]
        [XmlIgnore]
        public int? Stat
        {
            get
            {
                // Without a Stat element the key is null rather than zero.
                if (this.KriStat != null)
                    return this.KriStat.StiKod;

                return null;
            }
        }

        [FieldInfo(new[] { "Kraj" }, "Date", "PlatiOd", Alias = "Začátek platnosti")]
        [XmlElement(ElementName = "PlatiOd", Namespace = "urn:cz:isvs:ruian:schemas:KrajIntTypy:v1")]
        public DateTime? PlatiOd { get; set; }

        [FieldInfo(new[] { "Kraj" }, "Date", "PlatiDo", Alias = "Konec platnosti")]
        [XmlElement(ElementName = "PlatiDo", Namespace = "urn:cz:isvs:ruian:schemas:KrajIntTypy:v1")]
        public DateTime? PlatiDo { get; set; }

        [FieldInfo(new[] { "Kraj" }, "Double", "IdTransakce", Alias = "ID transakce v RÚIAN")]
        [XmlElement(ElementName = "IdTransakce", Namespace = "urn:cz:isvs:ruian:schemas:KrajIntTypy:v1")]
        public long? IdTransakce { get; set; }

        [FieldInfo(new[] { "Kraj" }, "Double", "GlobalniIdNavrhuZmeny", Alias = "ID návrhu změny v ISÚI")]
        [XmlElement(ElementName = "GlobalniIdNavrhuZmeny", Namespace = "urn:cz:isvs:ruian:schemas:KrajIntTypy:v1")]
        public long? GlobalniIdNavrhuZmeny { get; set; }

        [FieldInfo(new[] { "Kraj" }, "Date", "DatumVzniku", Alias = "Datum vzniku prvku")]
        [XmlElement(ElementName = "DatumVzniku", Namespace = "urn:cz:isvs:ruian:schemas:KrajIntTypy:v1")]
        public DateTime? DatumVzniku { get; set; }

        [XmlElement(ElementName = "Geometrie", Namespace = "urn:cz:isvs:ruian:schemas:KrajIntTypy:v1")]
        public KriGeometrie KriGeometrie { get; set; }
    
        [FieldInfo(new[] { "Kraj" }, "Geometry", "OriginalniHranice")]
        [XmlIgnore]
        public MultiSurfaceType OriginalniHranice
        {
            get
            {
                // Either level of the geometry element may be absent, since HraniceOrig is
                // nullable in the XML. Both checks stop a region without boundaries from throwing
                // and give a null geometry instead.
                if (this.KriGeometrie != null && this.KriGeometrie.HraniceOrig != null)
                    return this.KriGeometrie.HraniceOrig.MultiSurface;

                return null;
            }
        }
    }
}
