/*
 * Maps a Mop element of the exchange-format XML onto a feature object through XmlSerializer, and
 * feeds two datasets declared on the class: one for the boundary multi-surface and one for the
 * definition point. Scalar fields list both dataset names in FieldInfo, while each geometry getter
 * lists only its own dataset. Deserialization fills the nested wrappers for Obec and Geometrie.
 * The XmlIgnore getters then unwrap those into a nullable parent code, a one-character flag and
 * the two geometries, returning null for any missing level.
 */
using System;
using RALRARIX.GdbFeature.Attributes;

namespace RALRARIX.Xml2DotNet.VfrFeatures
{
	[OutDataset("Mop", typeof (RALRARIX.Xml2DotNet.Gml.MultiSurfaceType), DatasetAliasName = "Území městského obvodu v hlavním městě Praze")]
	[OutDataset("MopDefinicniBod", typeof (RALRARIX.Xml2DotNet.Gml.PointType), DatasetAliasName = "Definiční bod území městského obvodu v hlavním městě Praze")]
	[System.Xml.Serialization.XmlRoot(ElementName = "Mop", Namespace = "urn:cz:isvs:ruian:schemas:VymennyFormatTypy:v1")]
	[FeatureName("Mop", "MP")]
	public class MopFeature : RALRARIX.GdbFeature.BaseFeature
	{
		/// <summary>
		/// Kod is listed for both datasets. Being non-nullable, it stays 0 when the Kod element is
		/// missing.
		/// </summary>
		[FieldInfo(new string[] { "MopDefinicniBod", "Mop" }, "LongInt", "Kod", Alias="Kód MOP")]
		[PrimaryKey]
		[System.Xml.Serialization.XmlElement(ElementName = "Kod", Namespace = "urn:cz:isvs:ruian:schemas:MopIntTypy:v1")]
		public System.Int64 Kod { get; set; }

		[FieldInfo(new string[] { "MopDefinicniBod", "Mop" }, "String", "Nazev", Alias="Název MOP", Length=48)]
		[System.Xml.Serialization.XmlElement(ElementName = "Nazev", Namespace = "urn:cz:isvs:ruian:schemas:MopIntTypy:v1")]
		public System.String Nazev { get; set; }

		[System.Xml.Serialization.XmlElement(ElementName = "Nespravny", Namespace = "urn:cz:isvs:ruian:schemas:MopIntTypy:v1")]
		public System.Boolean? MpiNespravny { get; set; }
		/// <summary>
		/// True maps to "1" and false to "0"; an absent Nespravny element stays null rather than
		/// becoming "0".
		/// </summary>
		[FieldInfo(new string[] { "MopDefinicniBod", "Mop" }, "String", "Nespravny", Alias="Příznak nesprávnosti", Length=1)]
		[System.Xml.Serialization.XmlIgnore]
		public string Nespravny
		{
			get
			{
				if (MpiNespravny == null)
				{
					return null;
				}
				return MpiNespravny.Value ? "1" : "0";
			}
		}

		/// <summary>
		/// Wrapper for the parent Obec element, unwrapped by the Obec getter below.
		/// </summary>
		[System.Xml.Serialization.XmlElement(ElementName = "Obec", Namespace = "urn:cz:isvs:ruian:schemas:MopIntTypy:v1")]
		public MpiObec MpiObec { get; set; }
		/// <summary>
		/// Null when the Obec element is missing or when it lacks a Kod in the ObecIntTypy
		/// namespace.
		/// </summary>
		[FieldInfo(new string[] { "MopDefinicniBod", "Mop" }, "LongInt", "Obec", Alias="Nadřazená obec")]
		[ForeignKey(typeof (ObecFeature))]
		[System.Xml.Serialization.XmlIgnore]
		public System.Int32? Obec
		{
			get
			{
				return MpiObec != null ? MpiObec.ObiKod : null;
			}
		}

		[FieldInfo(new string[] { "MopDefinicniBod", "Mop" }, "Date", "PlatiOd", Alias="Začátek platnosti")]
		[System.Xml.Serialization.XmlElement(ElementName = "PlatiOd", Namespace = "urn:cz:isvs:ruian:schemas:MopIntTypy:v1")]
		public System.DateTime? PlatiOd { get; set; }

		[FieldInfo(new string[] { "MopDefinicniBod", "Mop" }, "Date", "PlatiDo", Alias="Konec platnosti")]
		[System.Xml.Serialization.XmlElement(ElementName = "PlatiDo", Namespace = "urn:cz:isvs:ruian:schemas:MopIntTypy:v1")]
		public System.DateTime? PlatiDo { get; set; }

		[FieldInfo(new string[] { "MopDefinicniBod", "Mop" }, "Double", "IdTransakce", Alias="ID transakce v RÚIAN")]
		[System.Xml.Serialization.XmlElement(ElementName = "IdTransakce", Namespace = "urn:cz:isvs:ruian:schemas:MopIntTypy:v1")]
		public System.Int64? IdTransakce { get; set; }

		[FieldInfo(new string[] { "MopDefinicniBod", "Mop" }, "Double", "GlobalniIdNavrhuZmeny", Alias="ID návrhu změny v ISÚI")]
		[System.Xml.Serialization.XmlElement(ElementName = "GlobalniIdNavrhuZmeny", Namespace = "urn:cz:isvs:ruian:schemas:MopIntTypy:v1")]
		public System.Int64? GlobalniIdNavrhuZmeny { get; set; }
		[FieldInfo(new string[] { "MopDefinicniBod", "Mop" }, "Date", "DatumVzniku", Alias="Datum vzniku prvku")]
		[System.Xml.Serialization.XmlElement(ElementName = "DatumVzniku", Namespace = "urn:cz:isvs:ruian:schemas:MopIntTypy:v1")]
		public System.DateTime? DatumVzniku { get; set; }

		/// <summary>
		/// Holds both geometries of one Mop. A Geometrie element with only one of DefinicniBod or
		/// OriginalniHranice leaves the other getter returning null.
		/// </summary>
		[System.Xml.Serialization.XmlElement(ElementName = "Geometrie", Namespace = "urn:cz:isvs:ruian:schemas:MopIntTypy:v1")]
		public MpiGeometrie MpiGeometrie { get; set; }
		/// <summary>
		/// Belongs only to the MopDefinicniBod dataset. It returns the GML Point when Geometrie and
		/// DefinicniBod are both present, and null otherwise.
		/// </summary>
		[FieldInfo(new string[] { "MopDefinicniBod" }, "Geometry", "DefinicniBod")]
		[System.Xml.Serialization.XmlIgnore]
		public RALRARIX.Xml2DotNet.Gml.PointType DefinicniBod
		{
			get
			{
				return MpiGeometrie != null && MpiGeometrie.DefBod != null ? MpiGeometrie.DefBod.Point : null;
			}
		}

		/// <summary>
		/// Belongs only to the Mop dataset, as the boundary counterpart of DefinicniBod, and uses
		/// the same two-level null check.
		/// </summary>
		[FieldInfo(new string[] { "Mop" }, "Geometry", "OriginalniHranice")]
		[System.Xml.Serialization.XmlIgnore]
		public RALRARIX.Xml2DotNet.Gml.MultiSurfaceType OriginalniHranice
		{
			get
			{
				return MpiGeometrie != null && MpiGeometrie.HraniceOrig != null ? MpiGeometrie.HraniceOrig.MultiSurface : null;
			}
		}
	}


	public class MpiGeometrie 
	{

		[System.Xml.Serialization.XmlElement(ElementName = "DefinicniBod", Namespace = "urn:cz:isvs:ruian:schemas:MopIntTypy:v1")]
		public MpiDefinicniBod DefBod { get; set; }

		[System.Xml.Serialization.XmlElement(ElementName = "OriginalniHranice", Namespace = "urn:cz:isvs:ruian:schemas:MopIntTypy:v1")]
		public MpiOriginalniHranice HraniceOrig { get; set; }
	}


	public class MpiObec 
	{

		[System.Xml.Serialization.XmlElement(ElementName = "Kod", Namespace = "urn:cz:isvs:ruian:schemas:ObecIntTypy:v1")]
		public System.Int32? ObiKod { get; set; }
	}


	public class MpiDefinicniBod 
	{
		/// <summary>
		/// Point and MultiSurface come from the GML 3.2 namespace, unlike the urn:cz:isvs
		/// namespaces around them.
		/// </summary>
		[System.Xml.Serialization.XmlElement(ElementName = "Point", Namespace = "http://www.opengis.net/gml/3.2")]
		public RALRARIX.Xml2DotNet.Gml.PointType Point { get; set; }
	}


	public class MpiOriginalniHranice 
	{
		[System.Xml.Serialization.XmlElement(ElementName = "MultiSurface", Namespace = "http://www.opengis.net/gml/3.2")]
		public RALRARIX.Xml2DotNet.Gml.MultiSurfaceType MultiSurface { get; set; }
	}
}
