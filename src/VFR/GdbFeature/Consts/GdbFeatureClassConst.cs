/*
 * Dataset names as constants, so StavebniObjekt, Ulice and the others share one spelling
 * everywhere.
 */
namespace RALRARIX.VFR.GdbFeature.Consts
{
    public static class GdbFeatureClassConst
    {
        public const string StavebniObjekt = "StavebniObjekt";
        public const string StavebniObjektDefinicniBod = "StavebniObjektDefinicniBod";
        public const string Ulice = "Ulice";
        public const string VFRMetadata = "VFRMetadata";
    }
}
