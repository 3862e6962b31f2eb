/*
 * Maps a Momc element of the exchange-format XML onto a feature object through XmlSerializer, and
 * exposes flat, read-only values for the Momc dataset declared on the class. Deserialization fills
 * the XmlElement-mapped properties directly. It also fills small wrapper objects for the nested
 * Mop, Obec, SpravniObvod and Geometrie elements. The XmlIgnore getters then unwrap those wrappers
 * into nullable parent codes, a one-character flag and the boundary geometry, so they return
 * useful values only after the wrappers are populated.
 */
using System;
using RALRARIX.GdbFeature.Attributes;

namespace RALRARIX.Xml2DotNet.VfrFeatures
{
	[OutDataset("Momc", typeof (RALRARIX.Xml2DotNet.Gml.MultiSurfaceType), DatasetAliasName = "Území městského obvodu a městské části územně členěného statutárního města")]
	[System.Xml.Serialization.XmlRoot(ElementName = "Momc", Namespace = "urn:cz:isvs:ruian:schemas:VymennyFormatTypy:v1")]
	[FeatureName("Momc", "MC")]
	public class MomcFeature : RALRARIX.GdbFeature.BaseFeature
	{
		/// <summary>
		/// Kod is a non-nullable Int64, so a Momc element without a Kod child in the MomcIntTypy
		/// namespace leaves it at 0 rather than null.
		/// </summary>
		[FieldInfo(new string[] { "Momc" }, "LongInt", "Kod", Alias="Kód MOMC")]
		[PrimaryKey]
		[System.Xml.Serialization.XmlElement(ElementName = "Kod", Namespace = "urn:cz:isvs:ruian:schemas:MomcIntTypy:v1")]
		public System.Int64 Kod { get; set; }

		[FieldInfo(new string[] { "Momc" }, "String", "Nazev", Alias="Název MOMC", Length=48)]
		[System.Xml.Serialization.XmlElement(ElementName = "Nazev", Namespace = "urn:cz:isvs:ruian:schemas:MomcIntTypy:v1")]
		public System.String Nazev { get; set; }

		/// <summary>
		/// Raw flag as deserialized; it carries no FieldInfo itself, and the Nespravny getter below
		/// converts it.
		/// </summary>
		[System.Xml.Serialization.XmlElement(ElementName = "Nespravny", Namespace = "urn:cz:isvs:ruian:schemas:MomcIntTypy:v1")]
		public System.Boolean? MciNespravny { get; set; }
		/// <summary>
		/// Converts the nullable flag to the single character that Length=1 allows: true gives "1"
		/// and false gives "0". A missing Nespravny element stays null instead of defaulting to
		/// "0".
		/// </summary>
		[FieldInfo(new string[] { "Momc" }, "String", "Nespravny", Alias="Příznak nesprávnosti", Length=1)]
		[System.Xml.Serialization.XmlIgnore]
		public string Nespravny
		{
			get
			{
				if (MciNespravny == null)
				{
					return null;
				}
				return MciNespravny.Value ? "1" : "0";
			}
		}

		/// <summary>
		/// Wrapper for the nested Mop element. MciMop reads its Kod only in the MopIntTypy
		/// namespace, so XmlSerializer skips a Kod in any other namespace and MpiKod stays null.
		/// </summary>
		[System.Xml.Serialization.XmlElement(ElementName = "Mop", Namespace = "urn:cz:isvs:ruian:schemas:MomcIntTypy:v1")]
		public MciMop MciMop { get; set; }
		/// <summary>
		/// Unwraps the parent Mop code in two null steps: no Mop element gives null, and a Mop
		/// element without a Kod also gives null because MpiKod is itself nullable.
		/// </summary>
		[FieldInfo(new string[] { "Momc" }, "ShortInt", "Mop", Alias="Nadřazený MOP")]
		[ForeignKey(typeof (MopFeature))]
		[System.Xml.Serialization.XmlIgnore]
		public System.Int32? Mop
		{
			get
			{
				return MciMop != null ? MciMop.MpiKod : null;
			}
		}

		[System.Xml.Serialization.XmlElement(ElementName = "Obec", Namespace = "urn:cz:isvs:ruian:schemas:MomcIntTypy:v1")]
		public MciObec MciObec { get; set; }
		/// <summary>
		/// Same two-level unwrapping as Mop: null when either the Obec element or its ObecIntTypy
		/// Kod is missing.
		/// </summary>
		[FieldInfo(new string[] { "Momc" }, "LongInt", "Obec", Alias="Nadřazená obec")]
		[ForeignKey(typeof (ObecFeature))]
		[System.Xml.Serialization.XmlIgnore]
		public System.Int32? Obec
		{
			get
			{
				return MciObec != null ? MciObec.ObiKod : null;
			}
		}

		[System.Xml.Serialization.XmlElement(ElementName = "SpravniObvod", Namespace = "urn:cz:isvs:ruian:schemas:MomcIntTypy:v1")]
		public MciSpravniObvod MciSpravniObvod { get; set; }
		[FieldInfo(new string[] { "Momc" }, "ShortInt", "SpravniObvod", Alias="Správní obvod")]
		[ForeignKey(typeof (SpravniObvodFeature))]
		[System.Xml.Serialization.XmlIgnore]
		public System.Int32? SpravniObvod
		{
			get
			{
				return MciSpravniObvod != null ? MciSpravniObvod.SpiKod : null;
			}
		}

		[FieldInfo(new string[] { "Momc" }, "Date", "PlatiOd", Alias="Začátek platnosti")]
		[System.Xml.Serialization.XmlElement(ElementName = "PlatiOd", Namespace = "urn:cz:isvs:ruian:schemas:MomcIntTypy:v1")]
		public System.DateTime? PlatiOd { get; set; }

		[FieldInfo(new string[] { "Momc" }, "Date", "PlatiDo", Alias="Konec platnosti")]
		[System.Xml.Serialization.XmlElement(ElementName = "PlatiDo", Namespace = "urn:cz:isvs:ruian:schemas:MomcIntTypy:v1")]
		public System.DateTime? PlatiDo { get; set; }

		[FieldInfo(new string[] { "Momc" }, "Double", "IdTransakce", Alias="ID transakce v RÚIAN")]
		[System.Xml.Serialization.XmlElement(ElementName = "IdTransakce", Namespace = "urn:cz:isvs:ruian:schemas:MomcIntTypy:v1")]
		public System.Int64? IdTransakce { get; set; }

		[FieldInfo(new string[] { "Momc" }, "Double", "GlobalniIdNavrhuZmeny", Alias="ID návrhu změny v ISÚI")]
		[System.Xml.Serialization.XmlElement(ElementName = "GlobalniIdNavrhuZmeny", Namespace = "urn:cz:isvs:ruian:schemas:MomcIntTypy:v1")]
		public System.Int64? GlobalniIdNavrhuZmeny { get; set; }
		[FieldInfo(new string[] { "Momc" }, "Date", "DatumVzniku", Alias="Datum vzniku prvku")]
		[System.Xml.Serialization.XmlElement(ElementName = "DatumVzniku", Namespace = "urn:cz:isvs:ruian:schemas:MomcIntTypy:v1")]
		public System.DateTime? DatumVzniku { get; set; }

		[System.Xml.Serialization.XmlElement(ElementName = "Geometrie", Namespace = "urn:cz:isvs:ruian:schemas:MomcIntTypy:v1")]
		public MciGeometrie MciGeometrie { get; set; }
		/// <summary>
		/// Returns the GML MultiSurface only when both Geometrie and its OriginalniHranice child
		/// are present. Each missing level yields null, including an OriginalniHranice sent as
		/// xsi:nil.
		/// </summary>
		[FieldInfo(new string[] { "Momc" }, "Geometry", "OriginalniHranice")]
		[System.Xml.Serialization.XmlIgnore]
		public RALRARIX.Xml2DotNet.Gml.MultiSurfaceType OriginalniHranice
		{
			get
			{
				return MciGeometrie != null && MciGeometrie.HraniceOrig != null ? MciGeometrie.HraniceOrig.MultiSurface : null;
			}
		}
	}


	public class MciObec 
	{

		[System.Xml.Serialization.XmlElement(ElementName = "Kod", Namespace = "urn:cz:isvs:ruian:schemas:ObecIntTypy:v1")]
		public System.Int32? ObiKod { get; set; }
	}


	public class MciMop 
	{

		[System.Xml.Serialization.XmlElement(ElementName = "Kod", Namespace = "urn:cz:isvs:ruian:schemas:MopIntTypy:v1")]
		public System.Int32? MpiKod { get; set; }
	}


	public class MciSpravniObvod 
	{

		[System.Xml.Serialization.XmlElement(ElementName = "Kod", Namespace = "urn:cz:isvs:ruian:schemas:SpravObvIntTypy:v1")]
		public System.Int32? SpiKod { get; set; }
	}


	public class MciGeometrie 
	{

		/// <summary>
		/// IsNullable lets XmlSerializer read xsi:nil="true" on this element as a null HraniceOrig,
		/// which the OriginalniHranice getter passes on as a null geometry.
		/// </summary>
		[System.Xml.Serialization.XmlElement(ElementName = "OriginalniHranice", Namespace = "urn:cz:isvs:ruian:schemas:MomcIntTypy:v1", IsNullable = true)]
		public MciOriginalniHranice HraniceOrig { get; set; }
	}


	public class MciOriginalniHranice 
	{
		/// <summary>
		/// The geometry element lives in the GML 3.2 namespace, not in the urn:cz:isvs namespaces
		/// used by the surrounding elements.
		/// </summary>
		[System.Xml.Serialization.XmlElement(ElementName = "MultiSurface", Namespace = "http://www.opengis.net/gml/3.2")]
		public RALRARIX.Xml2DotNet.Gml.MultiSurfaceType MultiSurface { get; set; }
	}
}
