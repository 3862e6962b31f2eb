/*
 * Creates a new feature object from an ISVFR node name by exact, case-sensitive string match on
 * names with the vf: prefix. For example, "vf:Parcela" gives a ParcelaFeature, while "vf:parcela"
 * falls to the default branch.
 */
#region "File Importer"
#pragma warning disable 1591
#endregion

using System;

using RALRARIX.VFR.GdbFeature;
using RALRARIX.VFR.Xml2DotNet.VfrFeatures;
using RALRARIX.VFR.Xml2DotNet.VfrFeatures.VfrRelatedFeatures;

namespace RALRARIX.VFR.Xml2DotNet
{
    /// <summary>
    /// Tovarna pro vytvoreni prvku s geometrii dle dat ISVFR.
    /// </summary>
    public static class VfrFeaturesFactory
    {
        /// <summary>
        /// Vytvorit prvek s geometrii.
        /// </summary>
        /// <returns>Prvek s geometrii</returns>
        /// <param name="vfrNode">Jmeno uzlu ISVFR. Pro vf:Parcela je to "vf:Parcela"</param> 
        public static IGdbFeature CreateVfrFeature(String vfrNode)
        {
            IGdbFeature feature = null;
			
			// The 20 cases cover every type registered in VfrFeatureContainer except the four
			// RelFeature types. "vf:Hlavicka" creates a VfrMetadataFeature and "vf:VO" creates a
			// VolebniOkrsekFeature.
			switch (vfrNode)
			{
			case "vf:Parcela": feature = new ParcelaFeature(); break;
			case "vf:StavebniObjekt": feature = new StavebniObjektFeature(); break;
			case "vf:AdresniMisto": feature = new AdresniMistoFeature(); break;
			case "vf:Ulice": feature = new UliceFeature(); break;
			case "vf:Obec": feature = new ObecFeature(); break;
			case "vf:KatastralniUzemi": feature = new KatastralniUzemiFeature(); break;
			case "vf:CastObce": feature = new CastObceFeature(); break;
			case "vf:Zsj": feature = new ZsjFeature(); break;
			case "vf:Mop": feature = new MopFeature(); break;
			case "vf:Momc": feature = new MomcFeature(); break;
			case "vf:Hlavicka": feature = new VfrMetadataFeature(); break;
			case "vf:ZaniklyPrvek": feature = new ZaniklyPrvekFeature(); break;
			case "vf:SpravniObvod": feature = new SpravniObvodFeature(); break;
			case "vf:Pou": feature = new PouFeature(); break;
			case "vf:Orp": feature = new OrpFeature(); break;
			case "vf:Okres": feature = new OkresFeature(); break;
			case "vf:Vusc": feature = new VuscFeature(); break;
			case "vf:RegionSoudrznosti": feature = new RegionSoudrznostiFeature(); break;
			case "vf:Stat": feature = new StatFeature(); break;
			case "vf:VO": feature = new VolebniOkrsekFeature(); break;
			// Unknown names, and null, land here and throw ArgumentException with the name in the
			// message, so the method never returns null.
			default: throw new ArgumentException( 
				String.Format("Pro Vfr element {0} neni nastaven odpovidajici IVfrFeature.", 
				              vfrNode));
			}
			
			return feature;           
        }
    }
}
#pragma warning restore 1591
