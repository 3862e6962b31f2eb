/*
 * Maps an Obec element of the exchange-format XML onto a feature object through XmlSerializer, and
 * exposes the values tagged for the Obec dataset declared on the class. Deserialization fills the
 * plain scalar properties directly, including StatusKod and the two CleneniSM codes, which
 * FieldInfo ties to named domains. It also fills wrapper objects for the nested Okres, Pou and
 * Geometrie elements. Read-only XmlIgnore getters unwrap those wrappers into nullable parent
 * codes, a one-character flag and the boundary geometry, and each returns null when any level of
 * the nesting is absent.
 */
using System;
using RALRARIX.GdbFeature.Attributes;

namespace RALRARIX.Xml2DotNet.VfrFeatures
{
	[OutDataset("Obec", typeof (RALRARIX.Xml2DotNet.Gml.MultiSurfaceType), DatasetAliasName = "Území obce/Území vojenského újezdu")]
	[System.Xml.Serialization.XmlRoot(ElementName = "Obec", Namespace = "urn:cz:isvs:ruian:schemas:VymennyFormatTypy:v1")]
	[FeatureName("Obec", "OB")]
	public class ObecFeature : RALRARIX.GdbFeature.BaseFeature
	{
		/// <summary>
		/// Kod is non-nullable, so an Obec element without a Kod in the ObecIntTypy namespace
		/// leaves it at 0. The Obec getters of MomcFeature and MopFeature point at this key through
		/// ForeignKey(typeof(ObecFeature)).
		/// </summary>
		[FieldInfo(new string[] { "Obec" }, "LongInt", "Kod", Alias="Kód obce")]
		[PrimaryKey]
		[System.Xml.Serialization.XmlElement(ElementName = "Kod", Namespace = "urn:cz:isvs:ruian:schemas:ObecIntTypy:v1")]
		public System.Int64 Kod { get; set; }

		[FieldInfo(new string[] { "Obec" }, "String", "Nazev", Alias="Název obce", Length=48)]
		[System.Xml.Serialization.XmlElement(ElementName = "Nazev", Namespace = "urn:cz:isvs:ruian:schemas:ObecIntTypy:v1")]
		public System.String Nazev { get; set; }

		[System.Xml.Serialization.XmlElement(ElementName = "Nespravny", Namespace = "urn:cz:isvs:ruian:schemas:ObecIntTypy:v1")]
		public System.Boolean? ObiNespravny { get; set; }
		/// <summary>
		/// Same conversion as in the other features: true gives "1", false gives "0" and a missing
		/// element stays null, fitting Length=1.
		/// </summary>
		[FieldInfo(new string[] { "Obec" }, "String", "Nespravny", Alias="Příznak nesprávnosti", Length=1)]
		[System.Xml.Serialization.XmlIgnore]
		public string Nespravny
		{
			get
			{
				if (ObiNespravny == null)
				{
					return null;
				}
				return ObiNespravny.Value ? "1" : "0";
			}
		}

		/// <summary>
		/// The code is stored as deserialized. DomainName only names the code list it belongs to,
		/// and no range check is made here.
		/// </summary>
		[FieldInfo(new string[] { "Obec" }, "ShortInt", "StatusKod", Alias="Status obce", DomainName="CS_STATUS_OBCE")]
		[System.Xml.Serialization.XmlElement(ElementName = "StatusKod", Namespace = "urn:cz:isvs:ruian:schemas:ObecIntTypy:v1")]
		public System.Int32? StatusKod { get; set; }

		[System.Xml.Serialization.XmlElement(ElementName = "Okres", Namespace = "urn:cz:isvs:ruian:schemas:ObecIntTypy:v1")]
		public ObiOkres ObiOkres { get; set; }
		/// <summary>
		/// Returns the Okres element's Kod, or null if either the Okres element or its OkresIntTypy
		/// Kod is missing.
		/// </summary>
		[FieldInfo(new string[] { "Obec" }, "ShortInt", "Okres", Alias="Nadřazený okres")]
		[ForeignKey(typeof (OkresFeature))]
		[System.Xml.Serialization.XmlIgnore]
		public System.Int32? Okres
		{
			get
			{
				return ObiOkres != null ? ObiOkres.OkiKod : null;
			}
		}

		[System.Xml.Serialization.XmlElement(ElementName = "Pou", Namespace = "urn:cz:isvs:ruian:schemas:ObecIntTypy:v1")]
		public ObiPou ObiPou { get; set; }
		/// <summary>
		/// Same unwrapping for the parent Pou, whose Kod ObiPou reads in the PouIntTypy namespace.
		/// </summary>
		[FieldInfo(new string[] { "Obec" }, "ShortInt", "Pou", Alias="Nadřazený POU")]
		[ForeignKey(typeof (PouFeature))]
		[System.Xml.Serialization.XmlIgnore]
		public System.Int32? Pou
		{
			get
			{
				return ObiPou != null ? ObiPou.PouKod : null;
			}
		}

		[FieldInfo(new string[] { "Obec" }, "Date", "PlatiOd", Alias="Začátek platnosti")]
		[System.Xml.Serialization.XmlElement(ElementName = "PlatiOd", Namespace = "urn:cz:isvs:ruian:schemas:ObecIntTypy:v1")]
		public System.DateTime? PlatiOd { get; set; }

		[FieldInfo(new string[] { "Obec" }, "Date", "PlatiDo", Alias="Konec platnosti")]
		[System.Xml.Serialization.XmlElement(ElementName = "PlatiDo", Namespace = "urn:cz:isvs:ruian:schemas:ObecIntTypy:v1")]
		public System.DateTime? PlatiDo { get; set; }

		[FieldInfo(new string[] { "Obec" }, "Double", "IdTransakce", Alias="ID transakce v RÚIAN")]
		[System.Xml.Serialization.XmlElement(ElementName = "IdTransakce", Namespace = "urn:cz:isvs:ruian:schemas:ObecIntTypy:v1")]
		public System.Int64? IdTransakce { get; set; }

		[FieldInfo(new string[] { "Obec" }, "Double", "GlobalniIdNavrhuZmeny", Alias="ID návrhu změny v ISÚI")]
		[System.Xml.Serialization.XmlElement(ElementName = "GlobalniIdNavrhuZmeny", Namespace = "urn:cz:isvs:ruian:schemas:ObecIntTypy:v1")]
		public System.Int64? GlobalniIdNavrhuZmeny { get; set; }

		/// <summary>
		/// Int16? makes XmlSerializer parse the element text as a short. A missing element stays
		/// null, and text outside the Int16 range makes deserialization fail; both CleneniSM codes
		/// are kept as raw domain codes.
		/// </summary>
		[FieldInfo(new string[] { "Obec" }, "ShortInt", "CleneniSMRozsahKod", Alias="Rozsah členění statutárního města na MOMC", DomainName="CS_CLENENI_SM_ROZSAH")]
		[System.Xml.Serialization.XmlElement(ElementName = "CleneniSMRozsahKod", Namespace = "urn:cz:isvs:ruian:schemas:ObecIntTypy:v1")]
		public System.Int16? CleneniSMRozsahKod { get; set; }

		[FieldInfo(new string[] { "Obec" }, "ShortInt", "CleneniSMTypKod", Alias="Typ MOMC, na něž je statutární město rozčleněno", DomainName="CS_CLENENI_SM_TYP")]
		[System.Xml.Serialization.XmlElement(ElementName = "CleneniSMTypKod", Namespace = "urn:cz:isvs:ruian:schemas:ObecIntTypy:v1")]
		public System.Int16? CleneniSMTypKod { get; set; }

		/// <summary>
		/// Stored as the string from the XML; this class does not enforce the Length=12 given in
		/// FieldInfo.
		/// </summary>
		[FieldInfo(new string[] { "Obec" }, "String", "NutsLau", Alias="Kód územního celku v NUTS / LAU", Length=12)]
		[System.Xml.Serialization.XmlElement(ElementName = "NutsLau", Namespace = "urn:cz:isvs:ruian:schemas:ObecIntTypy:v1")]
		public System.String NutsLau { get; set; }
		[FieldInfo(new string[] { "Obec" }, "Date", "DatumVzniku", Alias="Datum vzniku prvku")]
		[System.Xml.Serialization.XmlElement(ElementName = "DatumVzniku", Namespace = "urn:cz:isvs:ruian:schemas:ObecIntTypy:v1")]
		public System.DateTime? DatumVzniku { get; set; }

		[System.Xml.Serialization.XmlElement(ElementName = "Geometrie", Namespace = "urn:cz:isvs:ruian:schemas:ObecIntTypy:v1")]
		public ObiGeometrie ObiGeometrie { get; set; }
		/// <summary>
		/// Returns the MultiSurface only when Geometrie and OriginalniHranice are both present. An
		/// OriginalniHranice sent with xsi:nil reads as null because of IsNullable on ObiGeometrie.
		/// </summary>
		[FieldInfo(new string[] { "Obec" }, "Geometry", "OriginalniHranice")]
		[System.Xml.Serialization.XmlIgnore]
		public RALRARIX.Xml2DotNet.Gml.MultiSurfaceType OriginalniHranice
		{
			get
			{
				return ObiGeometrie != null && ObiGeometrie.HraniceOrig != null ? ObiGeometrie.HraniceOrig.MultiSurface : null;
			}
		}
	}


	public class ObiOkres 
	{

		[System.Xml.Serialization.XmlElement(ElementName = "Kod", Namespace = "urn:cz:isvs:ruian:schemas:OkresIntTypy:v1")]
		public System.Int32? OkiKod { get; set; }
	}


	public class ObiPou 
	{

		[System.Xml.Serialization.XmlElement(ElementName = "Kod", Namespace = "urn:cz:isvs:ruian:schemas:PouIntTypy:v1")]
		public System.Int32? PouKod { get; set; }
	}


	public class ObiGeometrie 
	{

		/// <summary>
		/// IsNullable = true maps xsi:nil="true" on this element to a null HraniceOrig.
		/// </summary>
		[System.Xml.Serialization.XmlElement(ElementName = "OriginalniHranice", Namespace = "urn:cz:isvs:ruian:schemas:ObecIntTypy:v1", IsNullable = true)]
		public ObiOriginalniHranice HraniceOrig { get; set; }
	}


	public class ObiOriginalniHranice 
	{
		[System.Xml.Serialization.XmlElement(ElementName = "MultiSurface", Namespace = "http://www.opengis.net/gml/3.2")]
		public RALRARIX.Xml2DotNet.Gml.MultiSurfaceType MultiSurface { get; set; }
	}
}
