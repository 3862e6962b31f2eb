/*
 * Maps elements of the exchange-format XML onto classes that XmlSerializer can fill: one class per
 * record kind, plus small wrapper classes for nested elements. Each record class pairs XML-bound
 * properties with read-only XmlIgnore properties. The XML-bound ones hold values as they arrive:
 * nullable flags, wrapper objects and nested geometry. The XmlIgnore ones flatten these into one
 * output value each, such as a code, a "0"/"1" string or a MultiSurfaceType. The field attributes
 * sit on the flattened or plain-valued properties, while the raw wrapper and flag properties carry
 * none. The second namespace holds related records whose parent key is XmlIgnore, so XmlSerializer
 * leaves it at 0 until it is assigned.
 */
namespace RALRARIX.VFR.Xml2DotNet.VfrFeatures
{
    using RALRARIX.VFR.GdbFeature;
    using RALRARIX.VFR.GdbFeature.Attributes;
    using RALRARIX.VFR.Xml2DotNet.Gml;
    using System;
    using System.Xml.Serialization;

    /// <summary>
    /// Record read from a VO element whose root namespace is SpecialniVymennyFormatTypy, not the
    /// VymennyFormatTypy root used by the other records here. Its child elements are all matched in
    /// the VOIntTypy namespace. XmlSerializer compares namespaces exactly, so an element in any
    /// other namespace is skipped and its property keeps its default.
    /// </summary>
    [FeatureName("VO", "VO")]
    [OutDataset("VolebniOkrsek", typeof(MultiSurfaceType), DatasetAliasName = "Volební okrsek")]
    [XmlRoot(Namespace = "urn:cz:isvs:ruian:schemas:SpecialniVymennyFormatTypy:v1", ElementName = "VO")]
	public class VolebniOkrsekFeature : BaseFeature
	{
        /// <summary>
        /// Non-nullable, so a missing Kod element leaves 0 rather than null after deserialization.
        /// </summary>
        [PrimaryKey]
        [FieldInfo(new[] { "VolebniOkrsek" }, "LongInt", "Kod", Alias = "Kód volebního okrsku")]
        [XmlElement(Namespace = "urn:cz:isvs:ruian:schemas:VOIntTypy:v1", ElementName = "Kod")]
        public long Kod { get; set; }

        [FieldInfo(new[] { "VolebniOkrsek" }, "LongInt", "Cislo", Alias = "Číslo volebního okrsku unikátní v rámci obce nebo MOMC")]
        [XmlElement(Namespace = "urn:cz:isvs:ruian:schemas:VOIntTypy:v1", ElementName = "Cislo")]
        public int? Cislo { get; set; }

        /// <summary>
        /// Raw three-state flag as parsed from XML. It carries no field attribute itself and
        /// reaches the output only through Nespravny below. A missing element leaves it null.
        /// </summary>
        [XmlElement(Namespace = "urn:cz:isvs:ruian:schemas:VOIntTypy:v1", ElementName = "Nespravny")]
        public bool? VoiNespravny { get; set; }

        /// <summary>
        /// Flattens the flag into a one-character string: null stays null, true gives "1" and false
        /// gives "0". For example, &lt;Nespravny&gt;true&lt;/Nespravny&gt; yields "1".
        /// </summary>
        [FieldInfo(new[] { "VolebniOkrsek" }, "String", "Nespravny", Alias = "Příznak nesprávnosti", Length = 1)]
        [XmlIgnore]
        public string Nespravny
        {
            get
            {
                if (!VoiNespravny.HasValue) { return null; }
                return VoiNespravny.Value ? "1" : "0";
            }
        }

        [FieldInfo(new[] { "VolebniOkrsek" }, "Date", "PlatiOd", Alias = "Začátek platnosti")]
        [XmlElement(Namespace = "urn:cz:isvs:ruian:schemas:VOIntTypy:v1", ElementName = "PlatiOd")]
        public DateTime? PlatiOd { get; set; }

        [FieldInfo(new[] { "VolebniOkrsek" }, "Date", "PlatiDo", Alias = "Konec platnosti")]
        [XmlElement(Namespace = "urn:cz:isvs:ruian:schemas:VOIntTypy:v1", ElementName = "PlatiDo")]
        public DateTime? PlatiDo { get; set; }

        [FieldInfo(new[] { "VolebniOkrsek" }, "Double", "IdTransakce", Alias = "ID transakce v RÚIAN")]
        [XmlElement(Namespace = "urn:cz:isvs:ruian:schemas:VOIntTypy:v1", ElementName = "IdTransakce")]
        public long? IdTransakce { get; set; }

        [FieldInfo(new[] { "VolebniOkrsek" }, "Double", "GlobalniIdNavrhuZmeny", Alias = "ID návrhu změny v ISÚI")]
        [XmlElement(Namespace = "urn:cz:isvs:ruian:schemas:VOIntTypy:v1", ElementName = "GlobalniIdNavrhuZmeny")]
        public long? GlobalniIdNavrhuZmeny { get; set; }

        /// <summary>
        /// Wrapper for the nested Momc element. Only its inner Kod is read, and that Kod is matched
        /// in the MomcIntTypy namespace rather than VOIntTypy.
        /// </summary>
        [XmlElement(Namespace = "urn:cz:isvs:ruian:schemas:VOIntTypy:v1", ElementName = "Momc")]
        public VoiMomc VoiMomc { get; set; }

        /// <summary>
        /// Null both when the Momc element is missing and when it is present without a Kod, since
        /// MciKod is then null as well.
        /// </summary>
        [ForeignKey(typeof(MomcFeature))]
        [FieldInfo(new[] { "VolebniOkrsek" }, "LongInt", "Momc", Alias = "Nadřazený MOMC")]
        [XmlIgnore]
        public int? Momc
        {
            get { return this.VoiMomc == null ? null : this.VoiMomc.MciKod; }
        }

        /// <summary>
        /// Wrapper for the nested Obec element; its Kod is matched in the ObecIntTypy namespace.
        /// </summary>
        [XmlElement(Namespace = "urn:cz:isvs:ruian:schemas:VOIntTypy:v1", ElementName = "Obec")]
        public VoiObec VoiObec { get; set; }

        /// <summary>
        /// Same null rule as Momc: a missing wrapper or a missing inner Kod both give null.
        /// </summary>
        [ForeignKey(typeof(ObecFeature))]
        [FieldInfo(new[] { "VolebniOkrsek" }, "LongInt", "Obec", Alias = "Nadřazená obec")]
        [XmlIgnore]
        public int? Obec
        {
            get { return this.VoiObec == null ? null : this.VoiObec.ObiKod; }
        }

        /// <summary>
        /// Head of the Geometrie → OriginalniHranice → MultiSurface chain; any of its levels may be
        /// absent in the input.
        /// </summary>
        [XmlElement(Namespace = "urn:cz:isvs:ruian:schemas:VOIntTypy:v1", ElementName = "Geometrie")]
        public VoiGeometrie VoiGeometrie { get; set; }

        /// <summary>
        /// Walks the two wrapper levels and returns null if either one is missing. When both exist
        /// it returns MultiSurface as it stands, which is still null if the MultiSurface element
        /// itself was absent.
        /// </summary>
        [FieldInfo(new[] { "VolebniOkrsek" }, "Geometry", "OriginalniHranice")]
        [XmlIgnore]
        public MultiSurfaceType OriginalniHranice
        {
            get
            {
                if (VoiGeometrie != null && VoiGeometrie.HraniceOrig != null)
                {
                    return VoiGeometrie.HraniceOrig.MultiSurface;
                }
                return null;
            }
        }
    }

    /// <summary>
    /// IsNullable = true lets an OriginalniHranice element marked xsi:nil deserialize to null
    /// instead of an empty wrapper. That null is then caught by the check in OriginalniHranice.
    /// </summary>
    public class VoiGeometrie
    {
        [XmlElement(Namespace = "urn:cz:isvs:ruian:schemas:VOIntTypy:v1", ElementName = "OriginalniHranice", IsNullable = true)]
        public VoiOriginalniHranice HraniceOrig { get; set; }
    }

    /// <summary>
    /// Moves into the GML 3.2 namespace, where the MultiSurface element is expected. A MultiSurface
    /// in any other namespace is not matched, so the property stays null.
    /// </summary>
    public class VoiOriginalniHranice
    {
        [XmlElement(Namespace = "http://www.opengis.net/gml/3.2", ElementName = "MultiSurface")]
        public MultiSurfaceType MultiSurface { get; set; }
    }

    /// <summary>
    /// Holds only the MOMC Kod; int? so an empty wrapper yields null instead of 0.
    /// </summary>
    public class VoiMomc
    {
        [XmlElement(Namespace = "urn:cz:isvs:ruian:schemas:MomcIntTypy:v1", ElementName = "Kod")]
        public int? MciKod { get; set; }
    }

    /// <summary>
    /// Holds only the Obec Kod; int? so an empty wrapper yields null instead of 0.
    /// </summary>
    public class VoiObec
    {
        [XmlElement(Namespace = "urn:cz:isvs:ruian:schemas:ObecIntTypy:v1", ElementName = "Kod")]
        public int? ObiKod { get; set; }
    }

    /// <summary>
    /// Same flat-plus-raw pattern as VolebniOkrsekFeature for a Vusc element, adding name, NUTS/LAU
    /// code and creation date. Children are matched in the VuscIntTypy namespace.
    /// </summary>
    [FeatureName("Vusc", "VC")]
    [OutDataset("Vusc", typeof(MultiSurfaceType), DatasetAliasName = "Vusc")]
    [XmlRoot(Namespace = "urn:cz:isvs:ruian:schemas:VymennyFormatTypy:v1", ElementName = "Vusc")]
	public class VuscFeature : BaseFeature
	{
        /// <summary>
        /// Non-nullable key; a missing Kod element leaves 0.
        /// </summary>
        [PrimaryKey]
        [FieldInfo(new[] { "Vusc" }, "LongInt", "Kod", Alias = "Kód VÚSC")]
        [XmlElement(Namespace = "urn:cz:isvs:ruian:schemas:VuscIntTypy:v1", ElementName = "Kod")]
        public long Kod { get; set; }

        [FieldInfo(new[] { "Vusc" }, "String", "Nazev", Alias = "Název VÚSC", Length = 48)]
        [XmlElement(Namespace = "urn:cz:isvs:ruian:schemas:VuscIntTypy:v1", ElementName = "Nazev")]
        public string Nazev { get; set; }

        /// <summary>
        /// Raw flag, surfaced only through Nespravny; null when the element is absent.
        /// </summary>
        [XmlElement(Namespace = "urn:cz:isvs:ruian:schemas:VuscIntTypy:v1", ElementName = "Nespravny")]
        public bool? VciNespravny { get; set; }

        /// <summary>
        /// null → null, true → "1", false → "0".
        /// </summary>
        [FieldInfo(new[] { "Vusc" }, "String", "Nespravny", Alias = "Příznak nesprávnosti", Length = 1)]
        [XmlIgnore]
        public string Nespravny
        {
            get
            {
                if (!VciNespravny.HasValue) { return null; }
                return VciNespravny.Value ? "1" : "0";
            }
        }

        /// <summary>
        /// Wrapper whose inner Kod is read in the RegSouIntiTypy namespace.
        /// </summary>
        [XmlElement(Namespace = "urn:cz:isvs:ruian:schemas:VuscIntTypy:v1", ElementName = "RegionSoudrznosti")]
        public VciRegionSoudrznosti VciRegionSoudrznosti { get; set; }

        /// <summary>
        /// Null when the RegionSoudrznosti wrapper or its inner Kod is missing; otherwise the
        /// parent code.
        /// </summary>
        [ForeignKey(typeof(RegionSoudrznostiFeature))]
        [FieldInfo(new[] { "Vusc" }, "ShortInt", "RegionSoudrznosti", Alias = "Nadřazený region soudržnosti")]
        [XmlIgnore]
        public int? RegionSoudrznosti
        {
            get { return this.VciRegionSoudrznosti == null ? null : this.VciRegionSoudrznosti.RsiKod; }
        }

        [FieldInfo(new[] { "Vusc" }, "Date", "PlatiOd", Alias = "Začátek platnosti")]
        [XmlElement(Namespace = "urn:cz:isvs:ruian:schemas:VuscIntTypy:v1", ElementName = "PlatiOd")]
        public DateTime? PlatiOd { get; set; }

        [FieldInfo(new[] { "Vusc" }, "Date", "PlatiDo", Alias = "Konec platnosti")]
        [XmlElement(Namespace = "urn:cz:isvs:ruian:schemas:VuscIntTypy:v1", ElementName = "PlatiDo")]
        public DateTime? PlatiDo { get; set; }

        [FieldInfo(new[] { "Vusc" }, "Double", "IdTransakce", Alias = "ID transakce v RÚIAN")]
        [XmlElement(Namespace = "urn:cz:isvs:ruian:schemas:VuscIntTypy:v1", ElementName = "IdTransakce")]
        public long? IdTransakce { get; set; }

        [FieldInfo(new[] { "Vusc" }, "Double", "GlobalniIdNavrhuZmeny", Alias = "ID návrhu změny v ISÚI")]
        [XmlElement(Namespace = "urn:cz:isvs:ruian:schemas:VuscIntTypy:v1", ElementName = "GlobalniIdNavrhuZmeny")]
        public long? GlobalniIdNavrhuZmeny { get; set; }

        [FieldInfo(new[] { "Vusc" }, "String", "NutsLau", Alias = "Kód územního celku v NUTS/LAU", Length = 6)]
        [XmlElement(Namespace = "urn:cz:isvs:ruian:schemas:VuscIntTypy:v1", ElementName = "NutsLau")]
        public string NutsLau { get; set; }

        [FieldInfo(new[] { "Vusc" }, "Date", "DatumVzniku", Alias = "Datum vzniku prvku")]
        [XmlElement(Namespace = "urn:cz:isvs:ruian:schemas:VuscIntTypy:v1", ElementName = "DatumVzniku")]
        public DateTime? DatumVzniku { get; set; }

        /// <summary>
        /// Geometry chain for Vusc, read the same way as for VolebniOkrsek.
        /// </summary>
        [XmlElement(Namespace = "urn:cz:isvs:ruian:schemas:VuscIntTypy:v1", ElementName = "Geometrie")]
        public VciGeometrie VciGeometrie { get; set; }

        /// <summary>
        /// Returns null if Geometrie or OriginalniHranice is missing, otherwise the MultiSurface,
        /// which may itself be null.
        /// </summary>
        [FieldInfo(new[] { "Vusc" }, "Geometry", "OriginalniHranice")]
        [XmlIgnore]
        public MultiSurfaceType OriginalniHranice
        {
            get
            {
                if (VciGeometrie != null && VciGeometrie.HraniceOrig != null)
                {
                    return VciGeometrie.HraniceOrig.MultiSurface;
                }
                return null;
            }
        }
    }

    /// <summary>
    /// Single-value wrapper; the Kod element name and namespace must both match for RsiKod to be
    /// filled.
    /// </summary>
    public class VciRegionSoudrznosti
    {
        [XmlElement(Namespace = "urn:cz:isvs:ruian:schemas:RegSouIntiTypy:v1", ElementName = "Kod")]
        public int? RsiKod { get; set; }
    }

    /// <summary>
    /// IsNullable = true maps an xsi:nil OriginalniHranice to null.
    /// </summary>
    public class VciGeometrie
    {
        [XmlElement(Namespace = "urn:cz:isvs:ruian:schemas:VuscIntTypy:v1", ElementName = "OriginalniHranice", IsNullable = true)]
        public VciOriginalniHranice HraniceOrig { get; set; }
    }

    /// <summary>
    /// MultiSurface is matched only in the GML 3.2 namespace.
    /// </summary>
    public class VciOriginalniHranice
    {
        [XmlElement(Namespace = "http://www.opengis.net/gml/3.2", ElementName = "MultiSurface")]
        public MultiSurfaceType MultiSurface { get; set; }
    }

    /// <summary>
    /// Unlike the other root records here, it has no FeatureName, OutDataset, key or field
    /// attributes, only XML binding. It carries a type code string and an element id.
    /// </summary>
    [XmlRoot(Namespace = "urn:cz:isvs:ruian:schemas:VymennyFormatTypy:v1", ElementName = "ZaniklyPrvek")]
	public class ZaniklyPrvekFeature : BaseFeature
	{
        [XmlElement(Namespace = "urn:cz:isvs:ruian:schemas:VymennyFormatTypy:v1", ElementName = "TypPrvkuKod")]
        public string TypPrvkuKod { get; set; }

        /// <summary>
        /// Non-nullable, so a missing PrvekId element leaves 0.
        /// </summary>
        [XmlElement(Namespace = "urn:cz:isvs:ruian:schemas:VymennyFormatTypy:v1", ElementName = "PrvekId")]
        public long PrvekId { get; set; }
	}

    /// <summary>
    /// Same pattern for a Zsj element. The parent link is a cadastral-area code, and the record
    /// adds area and character-code fields; children are matched in the ZsjIntTypy namespace.
    /// </summary>
    [FeatureName("Zsj", "ZSJ")]
    [OutDataset("Zsj", typeof(MultiSurfaceType), DatasetAliasName = "Základní sídelní jednotka")]
    [XmlRoot(Namespace = "urn:cz:isvs:ruian:schemas:VymennyFormatTypy:v1", ElementName = "Zsj")]
	public class ZsjFeature : BaseFeature
	{
        /// <summary>
        /// Non-nullable key; a missing Kod element leaves 0.
        /// </summary>
        [PrimaryKey]
        [FieldInfo(new[] { "Zsj" }, "LongInt", "Kod", Alias = "Kód ZSJ")]
        [XmlElement(Namespace = "urn:cz:isvs:ruian:schemas:ZsjIntTypy:v1", ElementName = "Kod")]
        public long Kod { get; set; }

        [FieldInfo(new[] { "Zsj" }, "String", "Nazev", Alias = "Název ZSJ", Length = 48)]
        [XmlElement(Namespace = "urn:cz:isvs:ruian:schemas:ZsjIntTypy:v1", ElementName = "Nazev")]
        public string Nazev { get; set; }

        /// <summary>
        /// Raw flag, surfaced only through Nespravny; null when the element is absent.
        /// </summary>
        [XmlElement(Namespace = "urn:cz:isvs:ruian:schemas:ZsjIntTypy:v1", ElementName = "Nespravny")]
        public bool? ZjiNespravny { get; set; }

        /// <summary>
        /// null → null, true → "1", false → "0".
        /// </summary>
        [FieldInfo(new[] { "Zsj" }, "String", "Nespravny", Alias = "Příznak nesprávnosti", Length = 1)]
        [XmlIgnore]
        public string Nespravny
        {
            get
            {
                if (!ZjiNespravny.HasValue) { return null; }
                return ZjiNespravny.Value ? "1" : "0";
            }
        }

        /// <summary>
        /// Wrapper whose inner Kod is read in the KatUzIntTypy namespace.
        /// </summary>
        [XmlElement(Namespace = "urn:cz:isvs:ruian:schemas:ZsjIntTypy:v1", ElementName = "KatastralniUzemi")]
        public ZsjKatastralniUzemi ZsjKatastralniUzemi { get; set; }

        /// <summary>
        /// Null when the KatastralniUzemi wrapper or its inner Kod is missing.
        /// </summary>
        [ForeignKey(typeof(KatastralniUzemiFeature))]
        [FieldInfo(new[] { "Zsj" }, "LongInt", "KatastralniUzemi", Alias = "Nadřazené katastrální území")]
        [XmlIgnore]
        public int? KatastralniUzemi
        {
            get { return this.ZsjKatastralniUzemi == null ? null : this.ZsjKatastralniUzemi.KuiKod; }
        }

        [FieldInfo(new[] { "Zsj" }, "Date", "PlatiOd", Alias = "Začátek platnosti")]
        [XmlElement(Namespace = "urn:cz:isvs:ruian:schemas:ZsjIntTypy:v1", ElementName = "PlatiOd")]
        public DateTime? PlatiOd { get; set; }

        [FieldInfo(new[] { "Zsj" }, "Date", "PlatiDo", Alias = "Konec platnosti")]
        [XmlElement(Namespace = "urn:cz:isvs:ruian:schemas:ZsjIntTypy:v1", ElementName = "PlatiDo")]
        public DateTime? PlatiDo { get; set; }

        [FieldInfo(new[] { "Zsj" }, "Double", "IdTransakce", Alias = "ID transakce v RÚIAN")]
        [XmlElement(Namespace = "urn:cz:isvs:ruian:schemas:ZsjIntTypy:v1", ElementName = "IdTransakce")]
        public long? IdTransakce { get; set; }

        [FieldInfo(new[] { "Zsj" }, "Double", "GlobalniIdNavrhuZmeny", Alias = "ID návrhu změny v ISÚI")]
        [XmlElement(Namespace = "urn:cz:isvs:ruian:schemas:ZsjIntTypy:v1", ElementName = "GlobalniIdNavrhuZmeny")]
        public long? GlobalniIdNavrhuZmeny { get; set; }

        /// <summary>
        /// Area value, per the alias in square metres; nullable so a missing element stays null
        /// rather than 0.
        /// </summary>
        [FieldInfo(new[] { "Zsj" }, "Double", "Vymera", Alias = "Výměra ZSJ v m2")]
        [XmlElement(Namespace = "urn:cz:isvs:ruian:schemas:ZsjIntTypy:v1", ElementName = "Vymera")]
        public double? Vymera { get; set; }

        /// <summary>
        /// Coded value held as short?, so a number outside the Int16 range makes XmlSerializer fail
        /// rather than truncate.
        /// </summary>
        [FieldInfo(new[] { "Zsj" }, "ShortInt", "CharakterZsjKod", Alias = "Převažující charakter využití ZSJ", DomainName = "CE_CHARAKTER_ZSJ")]
        [XmlElement(Namespace = "urn:cz:isvs:ruian:schemas:ZsjIntTypy:v1", ElementName = "CharakterZsjKod")]
        public short? CharakterZsjKod { get; set; }

        [FieldInfo(new[] { "Zsj" }, "Date", "DatumVzniku", Alias = "Datum vzniku prvku")]
        [XmlElement(Namespace = "urn:cz:isvs:ruian:schemas:ZsjIntTypy:v1", ElementName = "DatumVzniku")]
        public DateTime? DatumVzniku { get; set; }

        /// <summary>
        /// Geometry chain for Zsj, read the same way as for the other records.
        /// </summary>
        [XmlElement(Namespace = "urn:cz:isvs:ruian:schemas:ZsjIntTypy:v1", ElementName = "Geometrie")]
        public ZjiGeometrie ZjiGeometrie { get; set; }

        /// <summary>
        /// Returns null if Geometrie or OriginalniHranice is missing, otherwise the MultiSurface,
        /// which may itself be null.
        /// </summary>
        [FieldInfo(new[] { "Zsj" }, "Geometry", "OriginalniHranice")]
        [XmlIgnore]
        public MultiSurfaceType OriginalniHranice
        {
            get
            {
                if (ZjiGeometrie != null && ZjiGeometrie.HraniceOrig != null)
                {
                    return ZjiGeometrie.HraniceOrig.MultiSurface;
                }
                return null;
            }
        }
    }

    /// <summary>
    /// Single-value wrapper for the parent cadastral-area Kod.
    /// </summary>
    public class ZsjKatastralniUzemi
    {
        [XmlElement(Namespace = "urn:cz:isvs:ruian:schemas:KatUzIntTypy:v1", ElementName = "Kod")]
        public int? KuiKod { get; set; }
    }

    /// <summary>
    /// IsNullable = true maps an xsi:nil OriginalniHranice to null.
    /// </summary>
    public class ZjiGeometrie
    {
        [XmlElement(Namespace = "urn:cz:isvs:ruian:schemas:ZsjIntTypy:v1", ElementName = "OriginalniHranice", IsNullable = true)]
        public ZjiOriginalniHranice HraniceOrig { get; set; }
    }

    /// <summary>
    /// MultiSurface is matched only in the GML 3.2 namespace.
    /// </summary>
    public class ZjiOriginalniHranice
    {
        [XmlElement(Namespace = "http://www.opengis.net/gml/3.2", ElementName = "MultiSurface")]
        public MultiSurfaceType MultiSurface { get; set; }
    }
}

namespace RALRARIX.VFR.Xml2DotNet.VfrFeatures.VfrRelatedFeatures
{
    using RALRARIX.VFR.GdbFeature;
    using RALRARIX.VFR.GdbFeature.Attributes;
    using System;
    using System.Xml.Serialization;

    /// <summary>
    /// Related record without geometry: OutDataset gets null as its geometry type. Each record
    /// belongs to a parent parcel through ParcelaId.
    /// </summary>
    [RelatedFeature()]
    [FeatureName("BonitovanyDil", "BPA")]
    [OutDataset("BonitovaneDily", null, DatasetAliasName = "Bonitované díly")]
    [XmlRoot(Namespace = "urn:cz:isvs:ruian:schemas:CommonTypy:v1", ElementName = "BonitovanyDil")]
	public class BonitovanyDilRelFeature : BaseFeature
	{
        /// <summary>
        /// XmlIgnore means XmlSerializer never fills this, so it stays 0 after reading until
        /// assigned. Because it is both the key and the link to the parent parcel, every unassigned
        /// record would share the key 0.
        /// </summary>
        [PrimaryKey]
        [ForeignKey(typeof(ParcelaFeature))]
        [FieldInfo(new[] { "BonitovaneDily" }, "Double", "ParcelaId", Alias = "Nadřazená parcela")]
        [XmlIgnore]
        public long ParcelaId { get; set; }

        /// <summary>
        /// Nullable, so a missing Vymera element gives null rather than 0.
        /// </summary>
        [FieldInfo(new[] { "BonitovaneDily" }, "LongInt", "Vymera", Alias = "Výměra bonitované jednotky v m2")]
        [XmlElement(Namespace = "urn:cz:isvs:ruian:schemas:CommonTypy:v1", ElementName = "Vymera")]
        public long? Vymera { get; set; }

        [FieldInfo(new[] { "BonitovaneDily" }, "LongInt", "BonitovanaJednotkaKod", Alias = "Kód bonitované jednotky")]
        [XmlElement(Namespace = "urn:cz:isvs:ruian:schemas:CommonTypy:v1", ElementName = "BonitovanaJednotkaKod")]
        public int? BonitovanaJednotkaKod { get; set; }

        [FieldInfo(new[] { "BonitovaneDily" }, "Double", "IdTransakce", Alias = "ID transakce v RÚIAN")]
        [XmlElement(Namespace = "urn:cz:isvs:ruian:schemas:CommonTypy:v1", ElementName = "IdTranskace")]
        public long? IdTransakce { get; set; }

        /// <summary>
        /// Nullable, so a missing RizeniId element gives null rather than 0.
        /// </summary>
        [FieldInfo(new[] { "BonitovaneDily" }, "Double", "RizeniId", Alias = "ID řízení v ISKN")]
        [XmlElement(Namespace = "urn:cz:isvs:ruian:schemas:CommonTypy:v1", ElementName = "RizeniId")]
        public long? RizeniId { get; set; }
    }

    /// <summary>
    /// Related detail record for a building, without geometry. Its root and children are all
    /// matched in the StavObjIntTypy namespace.
    /// </summary>
    [RelatedFeature()]
    [FeatureName("DetailniTEA", "TEA")]
    [OutDataset("DetailniTEA", null, DatasetAliasName = "Detailní TEA")]
    [XmlRoot(Namespace = "urn:cz:isvs:ruian:schemas:StavObjIntTypy:v1", ElementName = "DetailniTEA")]
    public class DetailniTEARelFeature : BaseFeature
    {
        /// <summary>
        /// XmlIgnore, so it stays 0 after deserialization until the parent building's code is
        /// assigned. It serves as both key and parent link.
        /// </summary>
        [PrimaryKey]
        [ForeignKey(typeof(StavebniObjektFeature))]
        [FieldInfo(new[] { "DetailniTEA" }, "LongInt", "StavebniObjekt", Alias = "Nadřazený stavební objekt")]
        [XmlIgnore]
        public long StavebniObjekt { get; set; }

        /// <summary>
        /// Non-nullable, so a missing Kod element leaves 0.
        /// </summary>
        [FieldInfo(new[] { "DetailniTEA" }, "LongInt", "Kod", Alias = "Kód detailních TEA")]
        [XmlElement(Namespace = "urn:cz:isvs:ruian:schemas:StavObjIntTypy:v1", ElementName = "Kod")]
        public long Kod { get; set; }

        [FieldInfo(new[] { "DetailniTEA" }, "Date", "PlatiOd", Alias = "Začátek platnosti")]
        [XmlElement(Namespace = "urn:cz:isvs:ruian:schemas:StavObjIntTypy:v1", ElementName = "PlatiOd")]
        public DateTime? PlatiOd { get; set; }

        /// <summary>
        /// Raw flag, surfaced only through Nespravny; null when the element is absent.
        /// </summary>
        [XmlElement(Namespace = "urn:cz:isvs:ruian:schemas:StavObjIntTypy:v1", ElementName = "Nespravny")]
        public bool? SoiNespravny { get; set; }

        /// <summary>
        /// null → null, true → "1", false → "0".
        /// </summary>
        [FieldInfo(new[] { "DetailniTEA" }, "String", "Nespravny", Alias = "Příznak nesprávnosti")]
        [XmlIgnore]
        public string Nespravny
        {
            get
            {
                if (!SoiNespravny.HasValue) { return null; }

                return SoiNespravny.Value ? "1" : "0";
            }
        }

        [FieldInfo(new[] { "DetailniTEA" }, "Double", "GlobalniIdNavrhuZmeny", Alias = "ID návrhu změny v ISÚI")]
        [XmlElement(Namespace = "urn:cz:isvs:ruian:schemas:StavObjIntTypy:v1", ElementName = "GlobalniIdNavrhuZmeny")]
        public long? GlobalniIdNavrhuZmeny { get; set; }

        [FieldInfo(new[] { "DetailniTEA" }, "ShortInt", "DruhKonstrukceKod", Alias = "Druh svislé nosné konstrukce", DomainName = "CE_DRUH_KONSTRUKCE")]
        [XmlElement(Namespace = "urn:cz:isvs:ruian:schemas:StavObjIntTypy:v1", ElementName = "DruhKonstrukceKod")]
        public int? DruhKonstrukceKod { get; set; }

        /// <summary>
        /// Nullable count; a missing element gives null, while an explicit 0 stays 0.
        /// </summary>
        [FieldInfo(new[] { "DetailniTEA" }, "ShortInt", "PocetBytu", Alias = "Počet bytů u stavebního objektu s byty")]
        [XmlElement(Namespace = "urn:cz:isvs:ruian:schemas:StavObjIntTypy:v1", ElementName = "PocetBytu")]
        public int? PocetBytu { get; set; }

        [FieldInfo(new[] { "DetailniTEA" }, "ShortInt", "PocetPodlazi", Alias = "Počet nadzemních a podzemních podlaží")]
        [XmlElement(Namespace = "urn:cz:isvs:ruian:schemas:StavObjIntTypy:v1", ElementName = "PocetPodlazi")]
        public int? PocetPodlazi { get; set; }

        [FieldInfo(new[] { "DetailniTEA" }, "ShortInt", "PripojeniKanalizaceKod", Alias = "Připojení na kanalizační síť", DomainName = "CE_PRIPOJENI_KANAL")]
        [XmlElement(Namespace = "urn:cz:isvs:ruian:schemas:StavObjIntTypy:v1", ElementName = "PripojeniKanalizaceKod")]
        public int? PripojeniKanalizaceKod { get; set; }

        [FieldInfo(new[] { "DetailniTEA" }, "ShortInt", "PripojeniPlynKod", Alias = "Připojení na rozvod plynu", DomainName = "CE_PRIPOJENI_PLYNU")]
        [XmlElement(Namespace = "urn:cz:isvs:ruian:schemas:StavObjIntTypy:v1", ElementName = "PripojeniPlynKod")]
        public int? PripojeniPlynKod { get; set; }

        [FieldInfo(new[] { "DetailniTEA" }, "ShortInt", "PripojeniVodovodKod", Alias = "Připojení na vodovod", DomainName = "CE_PRIPOJENI_VODY")]
        [XmlElement(Namespace = "urn:cz:isvs:ruian:schemas:StavObjIntTypy:v1", ElementName = "PripojeniVodovodKod")]
        public int? PripojeniVodovodKod { get; set; }

        [FieldInfo(new[] { "DetailniTEA" }, "ShortInt", "ZpusobVytapeniKod", Alias = "Způsob vytápění", DomainName = "CE_ZPUSOB_VYTAPENI")]
        [XmlElement(Namespace = "urn:cz:isvs:ruian:schemas:StavObjIntTypy:v1", ElementName = "ZpusobVytapeniKod")]
        public int? ZpusobVytapeniKod { get; set; }

        /// <summary>
        /// Wrapper whose inner Kod is matched in the BaseTypy namespace, not StavObjIntTypy.
        /// </summary>
        [XmlElement(Namespace = "urn:cz:isvs:ruian:schemas:StavObjIntTypy:v1", ElementName = "AdresniMistoKod")]
        public SoiAdresniMistoKod SoiAdresniMistoKod { get; set; }

        /// <summary>
        /// Null when the wrapper is missing. When the wrapper exists it returns its Kod as is,
        /// which is also null if the inner Kod element was absent.
        /// </summary>
        [FieldInfo(new[] { "DetailniTEA" }, "LongInt", "AdresniMistoKod", Alias = "Kód adresního místa")]
        [XmlIgnore]
        public long? AdresniMistoKod
        {
            get
            {
                if (this.SoiAdresniMistoKod != null)
                {
                    return this.SoiAdresniMistoKod.Kod;
                }

                return null;
            }
        }

        [FieldInfo(new[] { "DetailniTEA" }, "Double", "IdTransakce", Alias = "ID transakce v RÚIAN")]
        [XmlElement(Namespace = "urn:cz:isvs:ruian:schemas:StavObjIntTypy:v1", ElementName = "IdTransakce")]
        public long? IdTransakce { get; set; }
    }

    /// <summary>
    /// long? so an empty AdresniMistoKod wrapper yields null instead of 0.
    /// </summary>
    public class SoiAdresniMistoKod
    {
        [XmlElement(Namespace = "urn:cz:isvs:ruian:schemas:BaseTypy:v1", ElementName = "Kod")]
        public long? Kod { get; set; }
    }

    /// <summary>
    /// Protection entry attached to a building, read from a ZpusobOchrany element in the CommonTypy
    /// namespace.
    /// </summary>
    [RelatedFeature()]
    [FeatureName("ZpusobOchrany", "ZSO")]
    [OutDataset("ZpusobyOchrany", null, DatasetAliasName = "Způsoby ochrany stavebního objektu")]
    [XmlRoot(Namespace = "urn:cz:isvs:ruian:schemas:CommonTypy:v1", ElementName = "ZpusobOchrany")]
    public class ZpusobOchranyRelFeature : BaseFeature
    {
        /// <summary>
        /// XmlIgnore, so it stays 0 after reading until the parent building's code is assigned; it
        /// is both key and parent link.
        /// </summary>
        [PrimaryKey]
        [ForeignKey(typeof(StavebniObjektFeature))]
        [FieldInfo(new[] { "ZpusobyOchrany" }, "LongInt", "StavebniObjekt", Alias = "Nadřazený stavební objekt")]
        [XmlIgnore]
        public long StavebniObjekt { get; set; }

        /// <summary>
        /// Nullable code; a missing element gives null.
        /// </summary>
        [FieldInfo(new[] { "ZpusobyOchrany" }, "ShortInt", "Kod", Alias = "Kód způsobu ochrany", DomainName = "CS_ZpusobOchrany")]
        [XmlElement(Namespace = "urn:cz:isvs:ruian:schemas:CommonTypy:v1", ElementName = "Kod")]
        public int? Kod { get; set; }

        [FieldInfo(new[] { "ZpusobyOchrany" }, "ShortInt", "TypOchranyKod", Alias = "Kód typu ochrany", DomainName = "CS_TypOchrany")]
        [XmlElement(Namespace = "urn:cz:isvs:ruian:schemas:CommonTypy:v1", ElementName = "TypOchranyKod")]
        public int? TypOchranyKod { get; set; }

        [FieldInfo(new[] { "ZpusobyOchrany" }, "Double", "IdTransakce", Alias = "ID transakce v RÚIAN")]
        [XmlElement(Namespace = "urn:cz:isvs:ruian:schemas:CommonTypy:v1", ElementName = "IdTransakce")]
        public long? IdTransakce { get; set; }

        [FieldInfo(new[] { "ZpusobyOchrany" }, "Double", "RizeniId", Alias = "ID řízení v ISKN")]
        [XmlElement(Namespace = "urn:cz:isvs:ruian:schemas:CommonTypy:v1", ElementName = "RizeniId")]
        public long? RizeniId { get; set; }
    }

    /// <summary>
    /// Reads the same ZpusobOchrany root element, in the same namespace, as
    /// ZpusobOchranyRelFeature. The class the serializer is built for decides whether an entry goes
    /// to the building or the parcel dataset.
    /// </summary>
    [RelatedFeature()]
    [FeatureName("ZpusobOchranyPozemku", "ZPA")]
    [OutDataset("ZpusobyOchranyPozemku", null, DatasetAliasName = "Způsoby ochrany pozemku")]
    [XmlRoot(Namespace = "urn:cz:isvs:ruian:schemas:CommonTypy:v1", ElementName = "ZpusobOchrany")]
    public class ZpusobOchranyPozemkuRelFeature : BaseFeature
    {
        /// <summary>
        /// XmlIgnore, so it stays 0 after deserialization until the parent parcel's id is assigned;
        /// it is both key and parent link.
        /// </summary>
        [PrimaryKey]
        [ForeignKey(typeof(ParcelaFeature))]
        [FieldInfo(new[] { "ZpusobyOchranyPozemku" }, "Double", "ParcelaId", Alias = "Nadřazená parcela")]
        [XmlIgnore]
        public long ParcelaId { get; set; }

        /// <summary>
        /// Nullable code; a missing element gives null.
        /// </summary>
        [FieldInfo(new[] { "ZpusobyOchranyPozemku" }, "ShortInt", "Kod", Alias = "Kód způsobu ochrany", DomainName = "CS_ZpusobOchrany")]
        [XmlElement(Namespace = "urn:cz:isvs:ruian:schemas:CommonTypy:v1", ElementName = "Kod")]
        public int? Kod { get; set; }

        [FieldInfo(new[] { "ZpusobyOchranyPozemku" }, "ShortInt", "TypOchranyKod", Alias = "Kód typu ochrany", DomainName = "CS_TypOchrany")]
        [XmlElement(Namespace = "urn:cz:isvs:ruian:schemas:CommonTypy:v1", ElementName = "TypOchranyKod")]
        public int? TypOchranyKod { get; set; }

        [FieldInfo(new[] { "ZpusobyOchranyPozemku" }, "Double", "IdTransakce", Alias = "ID transakce v RÚIAN")]
        [XmlElement(Namespace = "urn:cz:isvs:ruian:schemas:CommonTypy:v1", ElementName = "IdTransakce")]
        public long? IdTransakce { get; set; }

        /// <summary>
        /// Nullable, so a missing RizeniId element gives null rather than 0.
        /// </summary>
        [FieldInfo(new[] { "ZpusobyOchranyPozemku" }, "Double", "RizeniId", Alias = "ID řízení v ISKN")]
        [XmlElement(Namespace = "urn:cz:isvs:ruian:schemas:CommonTypy:v1", ElementName = "RizeniId")]
        public long? RizeniId { get; set; }
    }
}
