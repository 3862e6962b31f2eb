/*
 * Turns a qualified element name with the vf: prefix into a new, empty feature object of the
 * matching type. CreateVfrFeature switches on the exact string, so the prefix and letter case must
 * match one of the twenty listed labels, and each call returns a fresh instance. Any other string
 * goes to the default branch and throws ArgumentException, whose message contains the given name;
 * so does null, because a string switch sends null to default.
 */
using System;
using RALRARIX.Xml2DotNet.VfrFeatures;
using RALRARIX.GdbFeature;

namespace RALRARIX.Xml2DotNet
{
    public static class VfrFeaturesFactory
    {
        public static IGdbFeature CreateVfrFeature(string vfrNode)
        {
            IGdbFeature feature = null;
            switch (vfrNode)
            {
                case "vf:Parcela":
                    feature = new ParcelaFeature();
                    break;
                case "vf:StavebniObjekt":
                    feature = new StavebniObjektFeature();
                    break;
                case "vf:AdresniMisto":
                    feature = new AdresniMistoFeature();
                    break;
                case "vf:Ulice":
                    feature = new UliceFeature();
                    break;
                case "vf:Obec":
                    feature = new ObecFeature();
                    break;
                case "vf:KatastralniUzemi":
                    feature = new KatastralniUzemiFeature();
                    break;
                case "vf:CastObce":
                    feature = new CastObceFeature();
                    break;
                case "vf:Zsj":
                    feature = new ZsjFeature();
                    break;
                case "vf:Mop":
                    feature = new MopFeature();
                    break;
                case "vf:Momc":
                    feature = new MomcFeature();
                    break;
                // Element and type names differ here: vf:Hlavicka yields VfrMetadataFeature, and
                // below, vf:VO yields VolebniOkrsekFeature.
                case "vf:Hlavicka":
                    feature = new VfrMetadataFeature();
                    break;
                case "vf:ZaniklyPrvek":
                    feature = new ZaniklyPrvekFeature();
                    break;
                case "vf:SpravniObvod":
                    feature = new SpravniObvodFeature();
                    break;
                case "vf:Pou":
                    feature = new PouFeature();
                    break;
                case "vf:Orp":
                    feature = new OrpFeature();
                    break;
                case "vf:Okres":
                    feature = new OkresFeature();
                    break;
                case "vf:Vusc":
                    feature = new VuscFeature();
                    break;
                case "vf:RegionSoudrznosti":
                    feature = new RegionSoudrznostiFeature();
                    break;
                case "vf:Stat":
                    feature = new StatFeature();
                    break;
                case "vf:VO":
                    feature = new VolebniOkrsekFeature();
                    break;
                // No case here produces BonitovanyDilRelFeature, DetailniTEARelFeature or either
                // ZpusobOchrany relation type, so this factory never creates them even though
                // VfrFeatureContainer registers them.
                default:
                    throw new ArgumentException(String.Format("Pro Vfr element {0} neni nastaven odpovidajici IVfrFeature.", vfrNode));
            }
            return feature;
        }
    }
}
