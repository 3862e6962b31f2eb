// ReSharper disable once CheckNamespace
namespace RALRARIX.VFR.Xml2DotNet.VfrFeatures
{
    using System;
    using RALRARIX.VFR.GdbFeature;
    using RALRARIX.VFR.GdbFeature.Attributes;
    using RALRARIX.VFR.Xml2DotNet.Gml;
    using System.Xml.Serialization;

	#region PouFeature


	/// <summary>Feature typu "Území působnosti úřadu".<para></para></summary>
    [FeatureName("Pou", "PU")]
    [OutDataset("Pou", typeof(MultiSurfaceType), DatasetAliasName = "Pou")]
	[XmlRoot("Pou", Namespace = "urn:cz:isvs:ruian:schemas:VymennyFormatTypy:v1")]
	public class PouFeature : BaseFeature
	{		

		/// <summary>Kód obvodu POU.</summary>
		[PrimaryKey]
		[FieldInfo(new[] { "Pou" }, "LongInt", nameof(Kod), Alias="Kód POU")]
		[XmlElement("Kod", Namespace = "urn:cz:isvs:ruian:schemas:PouIntTypy:v1")]
		public long Kod
		{
			// Primary key read from the Kod element in the PouIntTypy namespace. Because it is a
			// non-nullable long, it stays 0 when the element is absent, so the key field is never
			// null in the Pou dataset.
			get; set; }
		
		/// <summary>Název obvodu POU<para></para></summary>
		[FieldInfo(new[] { "Pou" }, "String", nameof(Nazev), Alias="Název POU", Length = 48)]
		[XmlElement("Nazev", Namespace = "urn:cz:isvs:ruian:schemas:PouIntTypy:v1")]
		public string Nazev
		{
			// The name goes to a String output field that FieldInfo limits to 48 characters.
			get; set; }
		
		/// <summary>Obvod POU je nesprávně evidovaný v RÚIAN.</summary>
		[XmlElement("Nespravny", Namespace = "urn:cz:isvs:ruian:schemas:PouIntTypy:v1")]
		public bool? PoiNespravny
		{
			// Raw flag as the XML serializer reads it. It has no FieldInfo, so it reaches the
			// output only through the Nespravny string below. It is null when the Nespravny
			// element is missing.
			get; set; }
		
		/// <summary>Obvod POU je nesprávně evidovaný v RÚIAN<para></para></summary>
		[FieldInfo(new[] { "Pou" }, "String", nameof(Nespravny), Alias="Příznak nesprávnosti", Length = 1)]
		[XmlIgnore]
		public string Nespravny
		{
			// Turns the nullable flag into one character so it fits the Length = 1 field. For
			// example, true gives "1" and false gives "0". A missing element gives null rather
			// than "0". XmlIgnore keeps the serializer from mapping this getter-only view to an
			// element.
			get { return PoiNespravny == null ? null : ((bool)PoiNespravny ? "1" : "0"); }
		}

		/// <summary>Zde se zadává kód správní obce.</summary>
		[FieldInfo(new[] { "Pou" }, "LongInt", nameof(SpravniObecKod), Alias="Kód správní obce")]
		[XmlElement("SpravniObecKod", Namespace = "urn:cz:isvs:ruian:schemas:PouIntTypy:v1")]
		public long? SpravniObecKod
		{
			// Nullable, so a missing SpravniObecKod element is kept as null instead of becoming 0.
			get; set; }
		
		/// <summary>Nadřazená ORP</summary>
		[XmlElement("Orp", Namespace = "urn:cz:isvs:ruian:schemas:PouIntTypy:v1")]
		public PuiOrp PuiOrp
		{
			// Holds the nested Orp element. The serializer fills it from its child Kod, and the
			// Orp property below flattens that into the exported foreign key.
			get; set; }
		
		/// <summary>Nadřazená ORP<para></para></summary>
		[ForeignKey(typeof(OrpFeature))]
		[FieldInfo(new[] { "Pou" }, "ShortInt", nameof(Orp), Alias="Nadřazená ORP")]
		[XmlIgnore]
		public int? Orp
		{
			// Flattens the nested code into the ShortInt field that ForeignKey ties to OrpFeature.
			// It is null when either the Orp element or its inner Kod is absent, so a partial
			// reference never shows up as 0.
			get { return PuiOrp == null ? null : PuiOrp.OpiKod; }
		}

		/// <summary>Datum platnosti objektu.</summary>
		[FieldInfo(new[] { "Pou" }, "Date", nameof(PlatiOd), Alias="Začátek platnosti")]
		[XmlElement("PlatiOd", Namespace = "urn:cz:isvs:ruian:schemas:PouIntTypy:v1")]
		public DateTime? PlatiOd
		{
			// Nullable, so an absent PlatiOd element stays null rather than DateTime.MinValue in
			// the Date field.
			get; set; }
		
		/// <summary>Datum zániku objektu v RÚIAN.</summary>
		[FieldInfo(new[] { "Pou" }, "Date", nameof(PlatiDo), Alias="Konec platnosti")]
		[XmlElement("PlatiDo", Namespace = "urn:cz:isvs:ruian:schemas:PouIntTypy:v1")]
		public DateTime? PlatiDo
		{
			get; set; }
		
		/// <summary>ID transakce v RÚIAN.</summary>
		[FieldInfo(new[] { "Pou" }, "Double", nameof(IdTransakce), Alias="ID transakce v RÚIAN")]
		[XmlElement("IdTransakce", Namespace = "urn:cz:isvs:ruian:schemas:PouIntTypy:v1")]
		public long? IdTransakce
		{
			get; set; }
		
		/// <summary>Globální identifikátor návrhu změny v informačním systému územní identifikace.</summary>
		[FieldInfo(new[] { "Pou" }, "Double", nameof(GlobalniIdNavrhuZmeny), Alias="ID návrhu změny v ISÚI")]
		[XmlElement("GlobalniIdNavrhuZmeny", Namespace = "urn:cz:isvs:ruian:schemas:PouIntTypy:v1")]
		public long? GlobalniIdNavrhuZmeny
		{
			get; set; }
		
		/// <summary>Datum vzniku prvku v RÚIAN.</summary>
		[FieldInfo(new[] { "Pou" }, "Date", nameof(DatumVzniku), Alias="Datum vzniku prvku")]
		[XmlElement("DatumVzniku", Namespace = "urn:cz:isvs:ruian:schemas:PouIntTypy:v1")]
		public DateTime? DatumVzniku
		{
			// Nullable like the other dates; it is written to a Date field only when the element
			// was present.
			get; set; }
		
		/// <summary>Prostorová reprezentace prvku.</summary>
		[XmlElement("Geometrie", Namespace = "urn:cz:isvs:ruian:schemas:PouIntTypy:v1")]
		public PuiGeometrie PuiGeometrie
		{
			// Container for the Geometrie element. It has no FieldInfo, so only the
			// OriginalniHranice view below is exported.
			get; set; }
		
		/// <summary>Prostorová reprezentace prvku v formě plošného objektu s dutinami.<para></para></summary>
		[FieldInfo(new[] { "Pou" }, "Geometry", nameof(OriginalniHranice))]
		[XmlIgnore]
		public MultiSurfaceType OriginalniHranice
		{
			// Walks Geometrie, then OriginalniHranice, then MultiSurface, and returns null at the
			// first missing level instead of throwing. A feature without geometry therefore gives
			// a null in the Geometry field of the Pou dataset, whose shape type OutDataset
			// declares as MultiSurfaceType.
			get { return PuiGeometrie == null ? null : (PuiGeometrie.HraniceOrig == null ? null : PuiGeometrie.HraniceOrig.MultiSurface); }
		}


    }
		

    /// <summary>
    /// Holder for the Orp reference element. Its Kod is read in the OrpIntTypy namespace, not the
    /// Pou one, so a Kod child in any other namespace leaves OpiKod null.
    /// </summary>
    public class PuiOrp {
		
		/// <summary>Kód ORP.</summary>
		[XmlElement("Kod", Namespace = "urn:cz:isvs:ruian:schemas:OrpIntTypy:v1")]
		public int? OpiKod
		{
			// Nullable, so PouFeature.Orp can pass a missing code through as null.
			get; set; }
		



}

    /// <summary>
    /// Extra level between the Geometrie element and the boundary, matching the nesting of the XML,
    /// where the boundary sits one element below the geometry container.
    /// </summary>
    public class PuiGeometrie {
		
		/// <summary>Prostorová reprezentace prvku v formě plošného objektu s dutinami.</summary>
		[XmlElement("OriginalniHranice", Namespace = "urn:cz:isvs:ruian:schemas:PouIntTypy:v1", IsNullable = true)]
		public PuiOriginalniHranice HraniceOrig
		{
			// IsNullable = true lets an OriginalniHranice element marked xsi:nil deserialize as
			// null. The OriginalniHranice getter on PouFeature then reports that as a null
			// geometry.
			get; set; }
		



}

    /// <summary>
    /// Innermost wrapper. It reads the GML 3.2 MultiSurface child into the MultiSurfaceType from
    /// the Gml namespace.
    /// </summary>
    public class PuiOriginalniHranice {
		
		/// <summary>Souřadnice.</summary>
		[XmlElement("MultiSurface", Namespace="http://www.opengis.net/gml/3.2")]
		public MultiSurfaceType MultiSurface
		{
			// Null when no gml MultiSurface child is present. PouFeature.OriginalniHranice then
			// returns null as well.
			get; set; }
		



}

	#endregion // PouFeature

	#region RegionSoudrznostiFeature


	/// <summary>Feature typu "Region soudržnosti".<para></para></summary>
    [FeatureName("RegionSoudrznosti", "RS")]
    [OutDataset("RegionSoudrznosti", typeof(MultiSurfaceType), DatasetAliasName = "Region soudržnosti")]
	[XmlRoot("RegionSoudrznosti", Namespace = "urn:cz:isvs:ruian:schemas:VymennyFormatTypy:v1")]
	public class RegionSoudrznostiFeature : BaseFeature
	{		

		/// <summary>Kód regionu soudržnosti<para></para></summary>
		[PrimaryKey]
		[FieldInfo(new[] { "RegionSoudrznosti" }, "LongInt", nameof(Kod), Alias = "Kód regionu soudržnosti")]
		[XmlElement("Kod", Namespace = "urn:cz:isvs:ruian:schemas:RegSouIntiTypy:v1")]
		public long Kod
		{
			// Same role as PouFeature.Kod, but read from the RegSouIntiTypy namespace. It stays 0
			// when the element is missing.
			get; set; }
		
		/// <summary>Název regionu soudržnosti<para></para></summary>
		[FieldInfo(new[] { "RegionSoudrznosti" }, "String", nameof(Nazev), Alias = "Název regionu soudržnosti", Length = 48)]
		[XmlElement("Nazev", Namespace = "urn:cz:isvs:ruian:schemas:RegSouIntiTypy:v1")]
		public string Nazev
		{
			// Written to a String field of at most 48 characters.
			get; set; }
		
		/// <summary>Region soudržnosti je nesprávně evidovaný v RÚIAN.</summary>
		[XmlElement("Nespravny", Namespace = "urn:cz:isvs:ruian:schemas:RegSouIntiTypy:v1")]
		public bool? RsiNespravny
		{
			// Raw flag with no FieldInfo; it is exported only through Nespravny.
			get; set; }
		
		/// <summary>Region soudržnosti je nesprávně evidovaný v RÚIAN.<para></para></summary>
		[FieldInfo(new[] { "RegionSoudrznosti" }, "String", nameof(Nespravny), Alias = "Příznak nesprávnosti", Length = 1)]
		[XmlIgnore]
		public string Nespravny
		{
			// Same mapping as on PouFeature: true gives "1", false gives "0", and a missing flag
			// gives null.
			get { return RsiNespravny == null ? null : ((bool)RsiNespravny ? "1" : "0"); }
		}

		/// <summary>Stát</summary>
		[XmlElement("Stat", Namespace = "urn:cz:isvs:ruian:schemas:RegSouIntiTypy:v1")]
		public RsiStat RsiStat
		{
			// Holds the nested Stat element. Its code is read through RsiStat and exposed by the
			// Stat property below.
			get; set; }
		
		/// <summary>Nadřazený stát<para></para></summary>
		[ForeignKey(typeof(StatFeature))]
		[FieldInfo(new[] { "RegionSoudrznosti" }, "ShortInt", nameof(Stat), Alias = "Nadřazený stát")]
		[XmlIgnore]
		public int? Stat
		{
			// Foreign key to StatFeature, written as ShortInt. It is null when the Stat element or
			// its inner Kod is missing.
			get { return RsiStat == null ? null : RsiStat.StiKod; }
		}

		/// <summary>Datum platnosti objektu.</summary>
		[FieldInfo(new[] { "RegionSoudrznosti" }, "Date", nameof(PlatiOd), Alias = "Začátek platnosti")]
		[XmlElement("PlatiOd", Namespace = "urn:cz:isvs:ruian:schemas:RegSouIntiTypy:v1")]
		public DateTime? PlatiOd
		{
			get; set; }
		
		/// <summary>Datum zániku objektu v RÚIAN.</summary>
		[FieldInfo(new[] { "RegionSoudrznosti" }, "Date", nameof(PlatiDo), Alias = "Konec platnosti")]
		[XmlElement("PlatiDo", Namespace = "urn:cz:isvs:ruian:schemas:RegSouIntiTypy:v1")]
		public DateTime? PlatiDo
		{
			get; set; }
		
		/// <summary>ID transakce v RÚIAN.</summary>
		[FieldInfo(new[] { "RegionSoudrznosti" }, "Double", nameof(IdTransakce), Alias = "ID transakce v RÚIAN")]
		[XmlElement("IdTransakce", Namespace = "urn:cz:isvs:ruian:schemas:RegSouIntiTypy:v1")]
		public long? IdTransakce
		{
			get; set; }
		
		/// <summary>Globální identifikátor návrhu změny v informačním systému územní identifikace.</summary>
		[FieldInfo(new[] { "RegionSoudrznosti" }, "Double", nameof(GlobalniIdNavrhuZmeny), Alias = "ID návrhu změny v ISÚI")]
		[XmlElement("GlobalniIdNavrhuZmeny", Namespace = "urn:cz:isvs:ruian:schemas:RegSouIntiTypy:v1")]
		public long? GlobalniIdNavrhuZmeny
		{
			get; set; }
		
		/// <summary>Kód územního celku v NUTS/LAU tohoto regionu soudržnosti.</summary>
		[FieldInfo(new[] { "RegionSoudrznosti" }, "String", nameof(NutsLau), Alias = "Kód územního celku v NUTS/LAU", Length = 6)]
		[XmlElement("NutsLau", Namespace = "urn:cz:isvs:ruian:schemas:RegSouIntiTypy:v1")]
		public string NutsLau
		{
			// NUTS/LAU code written as a String field of at most 6 characters. It is null when the
			// element is absent.
			get; set; }
		
		/// <summary>Datum vzniku prvku v RÚIAN.</summary>
		[FieldInfo(new[] { "RegionSoudrznosti" }, "Date", nameof(DatumVzniku), Alias = "Datum vzniku prvku")]
		[XmlElement("DatumVzniku", Namespace = "urn:cz:isvs:ruian:schemas:RegSouIntiTypy:v1")]
		public DateTime? DatumVzniku
		{
			get; set; }
		
		/// <summary>Prostorová reprezentace prvku.</summary>
		[XmlElement("Geometrie", Namespace = "urn:cz:isvs:ruian:schemas:RegSouIntiTypy:v1")]
		public RsiGeometrie RsiGeometrie
		{
			// Container for the geometry. Only the OriginalniHranice view below carries a
			// FieldInfo.
			get; set; }
		
		/// <summary>Prostorová reprezentace prvku v formě plošného objektu s dutinami.<para></para></summary>
		[FieldInfo(new[] { "RegionSoudrznosti" }, "Geometry", nameof(OriginalniHranice))]
		[XmlIgnore]
		public MultiSurfaceType OriginalniHranice
		{
			// Null-safe walk down to the MultiSurface. Any missing level yields a null Geometry
			// value for the RegionSoudrznosti dataset.
			get { return RsiGeometrie == null ? null : (RsiGeometrie.HraniceOrig == null ? null : RsiGeometrie.HraniceOrig.MultiSurface); }
		}


    }
		

    /// <summary>
    /// Holder for the Stat reference. Its Kod is read in the StatIntTypy namespace, the same one
    /// StatFeature.Kod uses.
    /// </summary>
    public class RsiStat {
		
		/// <summary>Kód státu.</summary>
		[XmlElement("Kod", Namespace = "urn:cz:isvs:ruian:schemas:StatIntTypy:v1")]
		public int? StiKod
		{
			// Nullable, so RegionSoudrznostiFeature.Stat stays null when the code is missing.
			get; set; }
		



}

    /// <summary>
    /// Intermediate level between Geometrie and the boundary element.
    /// </summary>
    public class RsiGeometrie {
		
		/// <summary>Prostorová reprezentace prvku v formě plošného objektu s dutinami.</summary>
		[XmlElement("OriginalniHranice", Namespace = "urn:cz:isvs:ruian:schemas:RegSouIntiTypy:v1", IsNullable = true)]
		public RsiOriginalniHranice HraniceOrig
		{
			// IsNullable = true makes an xsi:nil boundary deserialize as null rather than as an
			// empty object.
			get; set; }
		



}

    /// <summary>
    /// Innermost wrapper holding the GML 3.2 MultiSurface.
    /// </summary>
    public class RsiOriginalniHranice {
		
		/// <summary>Souřadnice.</summary>
		[XmlElement("MultiSurface", Namespace="http://www.opengis.net/gml/3.2")]
		public MultiSurfaceType MultiSurface
		{
			get; set; }
		



}

	#endregion // RegionSoudrznostiFeature

	#region SpravniObvodFeature


	/// <summary>Feature typu "Správní obvod v hlavním městě Praze".<para></para></summary>
    [FeatureName("SpravniObvod", "SP")]
    [OutDataset("SpravniObvod", typeof(MultiSurfaceType), DatasetAliasName = "Správní obvod v hlavním městě Praze")]
    [OutDataset("SpravniObvodDefinicniBod", typeof(PointType), DatasetAliasName = "Definiční bod správního obvodu v hlavním městě Praze")]
	[XmlRoot("SpravniObvod", Namespace = "urn:cz:isvs:ruian:schemas:VymennyFormatTypy:v1")]
	public class SpravniObvodFeature : BaseFeature
	{		

		/// <summary>Kód správního obvodu.</summary>
		[PrimaryKey]
		[FieldInfo(new[] { "SpravniObvodDefinicniBod", "SpravniObvod" }, "ShortInt", nameof(Kod),
			Alias = "Kód správního obvodu")]
		[XmlElement("Kod", Namespace = "urn:cz:isvs:ruian:schemas:SpravObvIntTypy:v1")]
		public int Kod
		{
			// Primary key listed for both output datasets. The polygon rows and the
			// definition-point rows therefore carry the same code and can be matched on it. It
			// stays 0 when the element is missing.
			get; set; }
		
		/// <summary>Název správního obvodu<para></para></summary>
		[FieldInfo(new[] { "SpravniObvodDefinicniBod", "SpravniObvod" }, "String", nameof(Nazev), Alias = "Název správního obvodu", Length = 48)]
		[XmlElement("Nazev", Namespace = "urn:cz:isvs:ruian:schemas:SpravObvIntTypy:v1")]
		public string Nazev
		{
			// Written to both datasets as a String of at most 48 characters.
			get; set; }
		
		/// <summary>Správní obvod je nesprávně evidovaný v RÚIAN.</summary>
		[XmlElement("Nespravny", Namespace = "urn:cz:isvs:ruian:schemas:SpravObvIntTypy:v1")]
		public bool? SpiNespravny
		{
			// Raw flag. It has no FieldInfo and is exported only through Nespravny.
			get; set; }
		
		/// <summary>Správní obvod je nesprávně evidovaný v RÚIAN.<para></para></summary>
		[FieldInfo(new[] { "SpravniObvodDefinicniBod", "SpravniObvod" }, "String", nameof(Nespravny), Alias = "Příznak nesprávnosti", Length = 1)]
		[XmlIgnore]
		public string Nespravny
		{
			// Maps true to "1", false to "0" and missing to null, and is written into both
			// datasets.
			get { return SpiNespravny == null ? null : ((bool)SpiNespravny ? "1" : "0"); }
		}

		/// <summary>Kód správní MOMC.</summary>
		[FieldInfo(new[] { "SpravniObvodDefinicniBod", "SpravniObvod" }, "LongInt", nameof(SpravniMomcKod), Alias = "Kód správní MOMC")]
		[XmlElement("SpravniMomcKod", Namespace = "urn:cz:isvs:ruian:schemas:SpravObvIntTypy:v1")]
		[ForeignKey(typeof(MomcFeature))]
		public int? SpravniMomcKod
		{
			// ForeignKey ties this code to MomcFeature. Being nullable, it stays null when the
			// SpravniMomcKod element is absent.
			get; set; }
		
		/// <summary>Nadřazená obec</summary>
		[XmlElement("Obec", Namespace = "urn:cz:isvs:ruian:schemas:SpravObvIntTypy:v1")]
		public SpiObec SpiObec
		{
			// Holds the nested Obec element. Its code is read through SpiObec.
			get; set; }
		
		/// <summary>Nadřazená obec<para></para></summary>
		[ForeignKey(typeof(ObecFeature))]
		[FieldInfo(new[] { "SpravniObvodDefinicniBod", "SpravniObvod" }, "LongInt", nameof(Obec), Alias = "Nadřazená obec")]
		[XmlIgnore]
		public int? Obec
		{
			// Foreign key to ObecFeature, written into both datasets. It is null when the Obec
			// element or its inner Kod is missing.
			get { return SpiObec == null ? null : SpiObec.ObiKod; }
		}

		/// <summary>Datum platnosti objektu.</summary>
		[FieldInfo(new[] { "SpravniObvodDefinicniBod", "SpravniObvod" }, "Date", nameof(PlatiOd), Alias = "Začátek platnosti")]
		[XmlElement("PlatiOd", Namespace = "urn:cz:isvs:ruian:schemas:SpravObvIntTypy:v1")]
		public DateTime? PlatiOd
		{
			get; set; }
		
		/// <summary>Datum zániku objektu v RÚIAN.</summary>
		[FieldInfo(new[] { "SpravniObvodDefinicniBod", "SpravniObvod" }, "Date", nameof(PlatiDo), Alias = "Konec platnosti")]
		[XmlElement("PlatiDo", Namespace = "urn:cz:isvs:ruian:schemas:SpravObvIntTypy:v1")]
		public DateTime? PlatiDo
		{
			get; set; }
		
		/// <summary>ID transakce v RÚIAN.</summary>
		[FieldInfo(new[] { "SpravniObvodDefinicniBod", "SpravniObvod" }, "Double", nameof(IdTransakce), Alias = "ID transakce v RÚIAN")]
		[XmlElement("IdTransakce", Namespace = "urn:cz:isvs:ruian:schemas:SpravObvIntTypy:v1")]
		public long? IdTransakce
		{
			get; set; }
		
		/// <summary>Globální identifikátor návrhu změny v informačním systému územní identifikace.</summary>
		[FieldInfo(new[] { "SpravniObvodDefinicniBod", "SpravniObvod" }, "Double", nameof(GlobalniIdNavrhuZmeny), Alias = "ID návrhu změny v ISÚI")]
		[XmlElement("GlobalniIdNavrhuZmeny", Namespace = "urn:cz:isvs:ruian:schemas:SpravObvIntTypy:v1")]
		public long? GlobalniIdNavrhuZmeny
		{
			get; set; }
		
		/// <summary>Datum vzniku prvku v RÚIAN.</summary>
		[FieldInfo(new[] { "SpravniObvodDefinicniBod", "SpravniObvod" }, "Date", nameof(DatumVzniku), Alias = "Datum vzniku prvku")]
		[XmlElement("DatumVzniku", Namespace = "urn:cz:isvs:ruian:schemas:SpravObvIntTypy:v1")]
		public DateTime? DatumVzniku
		{
			get; set; }
		
		/// <summary>Prostorová reprezentace prvku.</summary>
		[XmlElement("Geometrie", Namespace = "urn:cz:isvs:ruian:schemas:SpravObvIntTypy:v1")]
		public SpiGeometrie SpiGeometrie
		{
			// Geometry container holding both the definition point and the boundary. Each of them
			// can be absent on its own.
			get; set; }
		
		/// <summary>Geometrie definičního bodu prvku.<para></para></summary>
		[FieldInfo(new[] { "SpravniObvodDefinicniBod" }, "Geometry", nameof(DefinicniBod))]
		[XmlIgnore]
		public PointType DefinicniBod
		{
			// Listed only for the SpravniObvodDefinicniBod dataset, which OutDataset declares with
			// PointType. It is null when Geometrie or DefinicniBod is missing, even if a boundary
			// exists.
			get { return SpiGeometrie == null ? null : (SpiGeometrie.DefBod == null ? null : SpiGeometrie.DefBod.Point); }
		}

		/// <summary>Geometrie prvku.<para></para></summary>
		[FieldInfo(new[] { "SpravniObvod" }, "Geometry", nameof(OriginalniHranice))]
		[XmlIgnore]
		public MultiSurfaceType OriginalniHranice
		{
			// Listed only for the SpravniObvod dataset, so the polygon and the point go to
			// separate datasets. It is null when Geometrie or OriginalniHranice is missing.
			get { return SpiGeometrie == null ? null : (SpiGeometrie.HraniceOrig == null ? null : SpiGeometrie.HraniceOrig.MultiSurface); }
		}


    }
		

    /// <summary>
    /// Holds the two geometry children. The serializer fills them separately, so either can be
    /// null.
    /// </summary>
    public class SpiGeometrie {
		
		/// <summary>Definiční bod prvku</summary>
		[XmlElement("DefinicniBod", Namespace = "urn:cz:isvs:ruian:schemas:SpravObvIntTypy:v1")]
		public SpiDefinicniBod DefBod
		{
			get; set; }
		
		/// <summary>Prostorová reprezentace prvku v formě plošného objektu s dutinami.</summary>
		[XmlElement("OriginalniHranice", Namespace = "urn:cz:isvs:ruian:schemas:SpravObvIntTypy:v1")]
		public SpiOriginalniHranice HraniceOrig
		{
			// Read from the SpravObvIntTypy namespace; null when the element is absent.
			get; set; }
		



}

    /// <summary>
    /// Holder for the Obec reference. Its Kod is read in the ObecIntTypy namespace, and a Kod in
    /// any other namespace leaves ObiKod null.
    /// </summary>
    public class SpiObec {
		
		/// <summary>Zde se zadává kód obce.</summary>
		[XmlElement("Kod", Namespace = "urn:cz:isvs:ruian:schemas:ObecIntTypy:v1")]
		public int? ObiKod
		{
			get; set; }
		



}

    /// <summary>
    /// Wraps the GML 3.2 Point that SpravniObvodFeature.DefinicniBod exposes.
    /// </summary>
    public class SpiDefinicniBod {
		
		/// <summary>Souřadnice.</summary>
		[XmlElement("Point", Namespace="http://www.opengis.net/gml/3.2")]
		public PointType Point
		{
			// Null when no gml Point child is present, which makes DefinicniBod null.
			get; set; }
		



}

    /// <summary>
    /// Innermost boundary wrapper holding the GML 3.2 MultiSurface.
    /// </summary>
    public class SpiOriginalniHranice {
		
		/// <summary>Souřadnice.</summary>
		[XmlElement("MultiSurface", Namespace="http://www.opengis.net/gml/3.2")]
		public MultiSurfaceType MultiSurface
		{
			get; set; }
		



}

	#endregion // SpravniObvodFeature

	#region StatFeature


	/// <summary>Feature typu "Stát".<para></para></summary>
    [FeatureName("Stat", "ST")]
	[OutDataset("Stat", typeof(MultiSurfaceType), DatasetAliasName = "Stát")]
	[XmlRoot("Stat", Namespace = "urn:cz:isvs:ruian:schemas:VymennyFormatTypy:v1")]
	public class StatFeature : BaseFeature
	{		

		/// <summary>Kód státu.<para></para></summary>
		[PrimaryKey]
		[FieldInfo(new[] { "Stat" }, "LongInt", nameof(Kod), Alias = "Kód státu")]
		[XmlElement("Kod", Namespace = "urn:cz:isvs:ruian:schemas:StatIntTypy:v1")]
		public long Kod
		{
			// Primary key read in the StatIntTypy namespace. RsiStat reads the code it passes to
			// RegionSoudrznostiFeature.Stat from the same namespace. It stays 0 when the element
			// is missing.
			get; set; }
		
		/// <summary>Název státu<para></para></summary>
		[FieldInfo(new[] { "Stat" }, "String", nameof(Nazev), Alias = "Název státu", Length = 48)]
		[XmlElement("Nazev", Namespace = "urn:cz:isvs:ruian:schemas:StatIntTypy:v1")]
		public string Nazev
		{
			get; set; }
		
		/// <summary>Stát je nesprávně evidovaný v RÚIAN.</summary>
		[XmlElement("Nespravny", Namespace = "urn:cz:isvs:ruian:schemas:StatIntTypy:v1")]
		public bool? StiNespravny
		{
			// Raw flag. It has no FieldInfo and is exported only through Nespravny.
			get; set; }
		
		/// <summary>Stát je nesprávně evidovaný v RÚIAN.<para></para></summary>
		[FieldInfo(new[] { "Stat" }, "String", nameof(Nespravny), Alias = "Příznak nesprávnosti", Length = 1)]
		[XmlIgnore]
		public string Nespravny
		{
			// Maps true to "1", false to "0" and missing to null, fitting the Length = 1 String
			// field.
			get { return StiNespravny == null ? null : ((bool)StiNespravny ? "1" : "0"); }
		}

		/// <summary>Datum platnosti objektu.</summary>
		[FieldInfo(new[] { "Stat" }, "Date", nameof(PlatiOd), Alias = "Začátek platnosti")]
		[XmlElement("PlatiOd", Namespace = "urn:cz:isvs:ruian:schemas:StatIntTypy:v1")]
		public DateTime? PlatiOd
		{
			get; set; }
		
		/// <summary>Datum zániku objektu v RÚIAN.</summary>
		[FieldInfo(new[] { "Stat" }, "Date", nameof(PlatiDo), Alias = "Konec platnosti")]
		[XmlElement("PlatiDo", Namespace = "urn:cz:isvs:ruian:schemas:StatIntTypy:v1")]
		public DateTime? PlatiDo
		{
			get; set; }
		
		/// <summary>ID transakce v RÚIAN.</summary>
		[FieldInfo(new[] { "Stat" }, "Double", nameof(IdTransakce), Alias = "ID transakce v RÚIAN")]
		[XmlElement("IdTransakce", Namespace = "urn:cz:isvs:ruian:schemas:StatIntTypy:v1")]
		public long? IdTransakce
		{
			get; set; }
		
		/// <summary>Globální identifikátor návrhu změny v informačním systému územní identifikace.</summary>
		[FieldInfo(new[] { "Stat" }, "Double", nameof(GlobalniIdNavrhuZmeny), Alias = "ID návrhu změny v ISÚI")]
		[XmlElement("GlobalniIdNavrhuZmeny", Namespace = "urn:cz:isvs:ruian:schemas:StatIntTypy:v1")]
		public long? GlobalniIdNavrhuZmeny
		{
			get; set; }
		
		/// <summary>Kód územního celku v NUTS/LAU tohoto státu.</summary>
		[FieldInfo(new[] { "Stat" }, "String", nameof(NutsLau), Alias = "Kód územního celku v NUTS/LAU", Length = 6)]
		[XmlElement("NutsLau", Namespace = "urn:cz:isvs:ruian:schemas:StatIntTypy:v1")]
		public string NutsLau
		{
			// NUTS/LAU code of the state, written as a String of at most 6 characters.
			get; set; }
		
		/// <summary>Datum vzniku prvku v RÚIAN.</summary>
		[FieldInfo(new[] { "Stat" }, "Date", nameof(DatumVzniku), Alias = "Datum vzniku prvku")]
		[XmlElement("DatumVzniku", Namespace = "urn:cz:isvs:ruian:schemas:StatIntTypy:v1")]
		public DateTime? DatumVzniku
		{
			get; set; }
		
		/// <summary>Prostorová reprezentace prvku.</summary>
		[XmlElement("Geometrie", Namespace = "urn:cz:isvs:ruian:schemas:StatIntTypy:v1")]
		public StiGeometrie StiGeometrie
		{
			// Container for the Geometrie element. Only the view below is exported.
			get; set; }
		
		/// <summary>Prostorová reprezentace prvku v formě plošného objektu s dutinami.<para></para></summary>
		[FieldInfo(new[] { "Stat" }, "Geometry", nameof(OriginalniHranice))]
		[XmlIgnore]
		public MultiSurfaceType OriginalniHranice
		{
			// Null-safe walk to the MultiSurface. Any missing level gives a null Geometry value
			// for the Stat dataset.
			get { return StiGeometrie == null ? null : (StiGeometrie.HraniceOrig == null ? null : StiGeometrie.HraniceOrig.MultiSurface); }
		}


    }
		

    public class StiGeometrie {
		
		/// <summary>Prostorová reprezentace prvku v formě plošného objektu s dutinami.</summary>
		[XmlElement("OriginalniHranice", Namespace = "urn:cz:isvs:ruian:schemas:StatIntTypy:v1", IsNullable = true)]
		public StiOriginalniHranice HraniceOrig
		{
			// IsNullable = true makes an xsi:nil boundary deserialize as null.
			get; set; }
		



}

    public class StiOriginalniHranice {
		
		/// <summary>Souřadnice.</summary>
		[XmlElement("MultiSurface", Namespace="http://www.opengis.net/gml/3.2")]
		public MultiSurfaceType MultiSurface
		{
			// Null when no gml MultiSurface child is present. StatFeature.OriginalniHranice then
			// returns null.
			get; set; }
		



}

	#endregion // StatFeature


}
