/*
 * Maps a street element of the exchange-format XML onto one record of the Ulice dataset.
 * XmlSerializer fills the raw elements, and XmlIgnore getters flatten the nested Obec code, the
 * Nespravny flag and the definition line into output columns, reading the deserialized state on
 * each call. The Ulice column is settable but marked XmlIgnore, so deserialization leaves it null
 * until other code assigns it.
 */
using RALRARIX.VFR.GdbFeature;
using RALRARIX.VFR.GdbFeature.Attributes;
using RALRARIX.VFR.GdbFeature.Consts;
using RALRARIX.VFR.Xml2DotNet.Gml;
using System;
using System.Xml.Serialization;

namespace RALRARIX.VFR.Xml2DotNet.VfrFeatures
{
    /// <summary>
    /// Declares one output dataset whose geometry is a MultiCurve, which is taken from
    /// DefinicniCara.
    /// </summary>
    [FeatureName("Ulice", "UL")
    , OutDataset("Ulice", typeof(MultiCurveType), DatasetAliasName = "Ulice")]
    [XmlRoot(ElementName = "Ulice", Namespace = VfrConst.NsVymennyFormat)]
    public class UliceFeature : BaseFeature
    {
        // kod ( primary key)
        [
        PrimaryKey
        , FieldInfo(new[] { GdbFeatureClassConst.Ulice }, GdbFieldType.LongInt, "Kod", Alias = "Kód ulice")]
        [XmlElement(ElementName = "Kod", Namespace = VfrConst.NsUliceInt)]
        public long Kod { get; set; }

        //nazev
        [FieldInfo(new[] { GdbFeatureClassConst.Ulice }, GdbFieldType.String, "Nazev", Alias = "Název ulice", Length = 48)]
        [XmlElement(ElementName = "Nazev", Namespace = VfrConst.NsUliceInt)]
        public string Nazev { get; set; }

        //nespravny
        [XmlElement(ElementName = "Nespravny", Namespace = VfrConst.NsUliceInt)]
        public bool? UliNespravny { get; set; }

        /// <summary>
        /// Nespravny is a read-only column of length one, derived from UliNespravny.
        /// </summary>
        [
        FieldInfo(new[] { GdbFeatureClassConst.Ulice }, GdbFieldType.String, "Nespravny", Length = 1)]
        [XmlIgnore]
        public string Nespravny
        {
            get
            {
                // A missing Nespravny element gives null rather than "0"; true gives "1" and false
                // gives "0".
                if (!UliNespravny.HasValue)
                {
                    return null;
                }

                return UliNespravny.Value ? "1" : "0"; 
            }
        }

        //obec id

        //pokud element je definovaný, musí být i podelement definován
        [XmlElement(ElementName = "Obec", Namespace = VfrConst.NsUliceInt)]
        public UliObec UliObec { get; set; }

        // obec
        [FieldInfo(new[] { GdbFeatureClassConst.Ulice },
            GdbFieldType.LongInt, "Obec", Alias = "Nadřazená obec")]
        [ForeignKey(typeof(ObecFeature))]
        [XmlIgnore]
        public int? Obec
        {
            // This is the foreign key to ObecFeature: the Kod of the nested Obec element, read
            // from the Obec namespace, or null when the wrapper or its Kod child is missing; the
            // field is declared LongInt while the value is an int.
            get
            {
                if (this.UliObec != null)
                {
                    return this.UliObec.ObiKod;
                }

                return null;
            }
        }

        //datum od
        [FieldInfo(new[] { GdbFeatureClassConst.Ulice }, GdbFieldType.Date, "PlatiOd", Alias = "Začátek platnosti")]
        [XmlElement(ElementName = "PlatiOd", Namespace = VfrConst.NsUliceInt)]
        public DateTime? PlatiOd { get; set; }

        //datum do
        [FieldInfo(new[] { GdbFeatureClassConst.Ulice }, GdbFieldType.Date, "PlatiDo", Alias = "Konec platnosti")]
        [XmlElement(ElementName = "PlatiDo", Namespace = VfrConst.NsUliceInt)]
        public DateTime? PlatiDo { get; set; }

        // idTransakce
        [FieldInfo(new[] { GdbFeatureClassConst.Ulice }, GdbFieldType.Double, "IdTransakce", Alias = "ID transakce v RÚIAN")]
        [XmlElement(ElementName = "IdTransakce", Namespace = VfrConst.NsUliceInt)]
        public long? IdTransakce { get; set; }

        // globalniIdNavrhuZmeny
        [FieldInfo(new[] { GdbFeatureClassConst.Ulice }, GdbFieldType.Double, "GlobalniIdNavrhuZmeny", Alias = "ID návrhu změny v ISÚI")]
        [XmlElement(ElementName = "GlobalniIdNavrhuZmeny", Namespace = VfrConst.NsUliceInt)]
        public long? GlobalniIdNavrhuZmeny { get; set; }

        // ulice
        [FieldInfo(new[] { GdbFeatureClassConst.Ulice }, GdbFieldType.String, "Ulice", Alias = "Název ulice a obce", Length = 60)]
        [XmlIgnore]
        public string Ulice { get; set; }

        //geometrie
        [XmlElement(ElementName = "Geometrie", Namespace = VfrConst.NsUliceInt)]
        public UliGeometrie UliGeometrie { get; set; }

        // definicni cara
        [FieldInfo(new[] { GdbFeatureClassConst.Ulice }, GdbFieldType.Geometry, "DefinicniCara")]
        [XmlIgnore]
        public MultiCurveType DefinicniCara
        {
            // Returns the MultiCurve of the definition line, or null when Geometrie or
            // DefinicniCara is missing; a DefinicniCara without a MultiCurve child also gives
            // null.
            get
            {
                if (this.UliGeometrie != null && this.UliGeometrie.UliDefinicniCara != null)
                {
                    return this.UliGeometrie.UliDefinicniCara.MultiCurve;
                }

                return null;
            }
        }
    }

    /// <summary>
    /// Wraps the parent municipality's code; a Kod outside the Obec namespace is skipped and leaves
    /// ObiKod null.
    /// </summary>
    public class UliObec
    {
        //Obec kod
        [XmlElement(ElementName = "Kod", Namespace = VfrConst.NsObecInt)]
        public int? ObiKod { get; set; }
    }

    /// <summary>
    /// The nesting mirrors the XML: Geometrie holds DefinicniCara, which in turn holds the GML
    /// MultiCurve.
    /// </summary>
    public class UliGeometrie
    {
        [XmlElement(ElementName = "DefinicniCara", Namespace = VfrConst.NsUliceInt)]
        public UliDefinicniCara UliDefinicniCara { get; set; }
    }

    public class UliDefinicniCara
    {
        [XmlElement(ElementName = "MultiCurve", Namespace = VfrConst.NsGml)]
        public MultiCurveType MultiCurve { get; set; }
    }
}
