/*
 * Registers the feature types this importer handles and the links between them, and finds a type
 * from a code string or a name string. The private constructor fills FeatureTypes with 24 types
 * and FeatureRelations with 21 entries, each mapping a feature type to the types it points to.
 * Instance builds the container lazily on first read and then returns the same object. Both lookup
 * methods scan FeatureTypes in registration order, ask GdbFeatureHelper for each type's code or
 * name, and compare the two strings after lowercasing both.
 */
#region "File Importer"
#pragma warning disable 1591
#endregion

using System;
using System.Collections.Generic;
using System.Linq;

using RALRARIX.VFR.GdbFeature;
using RALRARIX.VFR.Xml2DotNet.VfrFeatures;
using RALRARIX.VFR.Xml2DotNet.VfrFeatures.VfrRelatedFeatures;

namespace RALRARIX.VFR.Xml2DotNet
{
    /// <summary>
    /// Kontejner pro prvky s geometri ISVFR
    /// </summary>
    public sealed class VfrFeatureContainer : IGdbFeaturesContainer
    {
        /// <summary>
        /// Lazy singleton storage, assigned only inside the Instance getter. A constructor that
        /// throws leaves it null, so the next read tries again.
        /// </summary>
        private static VfrFeatureContainer instance = null;
        /// <summary>
        /// Typy prvku s geometrii a prislusne definice.
        /// </summary>
        public List<Type> FeatureTypes { get; set; }
                 
        /// <summary>
        /// Typy prvku propojene vazbou s prvkem s geometrii.
        /// </summary>
        public Dictionary<Type, List<Type>> FeatureRelations { get; set; }
        
        private VfrFeatureContainer() 
        {
            // Order matters here. Both lookups return the first matching type, so if two types
            // ever report the same code or name, the one registered earlier wins.
            FeatureTypes = new List<Type>();
            
            FeatureTypes.Add(typeof(VfrMetadataFeature));
			FeatureTypes.Add(typeof(ZaniklyPrvekFeature));
			FeatureTypes.Add(typeof(AdresniMistoFeature));
			FeatureTypes.Add(typeof(ParcelaFeature));
			FeatureTypes.Add(typeof(StavebniObjektFeature));
			FeatureTypes.Add(typeof(UliceFeature));
			FeatureTypes.Add(typeof(ObecFeature));
			FeatureTypes.Add(typeof(KatastralniUzemiFeature));
			FeatureTypes.Add(typeof(CastObceFeature));
			FeatureTypes.Add(typeof(ZsjFeature));
			FeatureTypes.Add(typeof(MopFeature));
			FeatureTypes.Add(typeof(MomcFeature));
			FeatureTypes.Add(typeof(SpravniObvodFeature));
			FeatureTypes.Add(typeof(BonitovanyDilRelFeature));
			FeatureTypes.Add(typeof(DetailniTEARelFeature));
			FeatureTypes.Add(typeof(ZpusobOchranyRelFeature));
			FeatureTypes.Add(typeof(ZpusobOchranyPozemkuRelFeature));
			FeatureTypes.Add(typeof(PouFeature));
			FeatureTypes.Add(typeof(OrpFeature));
			FeatureTypes.Add(typeof(OkresFeature));
			FeatureTypes.Add(typeof(VuscFeature));
			FeatureTypes.Add(typeof(RegionSoudrznostiFeature));
			FeatureTypes.Add(typeof(StatFeature));
			FeatureTypes.Add(typeof(VolebniOkrsekFeature));
			
            // Entries are added with Dictionary.Add, so listing the same key twice throws
            // ArgumentException in the constructor. VfrMetadataFeature, ZaniklyPrvekFeature and
            // StatFeature are registered above but have no key here, so reading their relations
            // through the indexer throws KeyNotFoundException.
            FeatureRelations = new Dictionary<Type, List<Type>>();
			
            // Following the first target of each entry gives a chain: AdresniMisto,
            // StavebniObjekt, CastObce, Obec, Pou, Orp, Okres, Vusc, RegionSoudrznosti, Stat. The
            // chain ends at Stat because Stat has no entry.
            FeatureRelations.Add(typeof(AdresniMistoFeature),
                                    new List<Type>() { 
														typeof(StavebniObjektFeature), typeof(UliceFeature)
														, typeof(VolebniOkrsekFeature)});
			
            FeatureRelations.Add(typeof(StavebniObjektFeature),
                                    new List<Type>() { 
														typeof(CastObceFeature), typeof(ParcelaFeature)
														, typeof(MomcFeature)});
			
            FeatureRelations.Add(typeof(ParcelaFeature),
                                    new List<Type>() { 
														typeof(KatastralniUzemiFeature)});
			
            FeatureRelations.Add(typeof(ZsjFeature),
                                    new List<Type>() { 
														typeof(KatastralniUzemiFeature)});
			
            FeatureRelations.Add(typeof(CastObceFeature),
                                    new List<Type>() { 
														typeof(ObecFeature)});
			
            FeatureRelations.Add(typeof(UliceFeature),
                                    new List<Type>() { 
														typeof(ObecFeature)});
			
            FeatureRelations.Add(typeof(MomcFeature),
                                    new List<Type>() { 
														typeof(ObecFeature), typeof(MopFeature)
														, typeof(SpravniObvodFeature)});
			
            FeatureRelations.Add(typeof(SpravniObvodFeature),
                                    new List<Type>() { 
														typeof(ObecFeature)});
			
            FeatureRelations.Add(typeof(MopFeature),
                                    new List<Type>() { 
														typeof(ObecFeature)});
			
            FeatureRelations.Add(typeof(KatastralniUzemiFeature),
                                    new List<Type>() { 
														typeof(ObecFeature)});
			
            // Each of the four RelFeature types points to a single type. BonitovanyDilRelFeature
            // and ZpusobOchranyPozemkuRelFeature point to ParcelaFeature, while
            // DetailniTEARelFeature and ZpusobOchranyRelFeature point to StavebniObjektFeature.
            FeatureRelations.Add(typeof(BonitovanyDilRelFeature),
                                    new List<Type>() { 
														typeof(ParcelaFeature)});
			
            FeatureRelations.Add(typeof(ZpusobOchranyPozemkuRelFeature),
                                    new List<Type>() { 
														typeof(ParcelaFeature)});
			
            FeatureRelations.Add(typeof(DetailniTEARelFeature),
                                    new List<Type>() { 
														typeof(StavebniObjektFeature)});
			
            FeatureRelations.Add(typeof(ZpusobOchranyRelFeature),
                                    new List<Type>() { 
														typeof(StavebniObjektFeature)});
			
            // Obec lists Okres directly and also through Pou and Orp, so Okres can be reached by
            // two paths.
            FeatureRelations.Add(typeof(ObecFeature),
                                    new List<Type>() { 
														typeof(PouFeature), typeof(OkresFeature)});
			
            FeatureRelations.Add(typeof(PouFeature),
                                    new List<Type>() { 
														typeof(OrpFeature)});
			
            FeatureRelations.Add(typeof(OrpFeature),
                                    new List<Type>() { 
														typeof(OkresFeature)});
			
            FeatureRelations.Add(typeof(OkresFeature),
                                    new List<Type>() { 
														typeof(VuscFeature)});
			
            FeatureRelations.Add(typeof(VuscFeature),
                                    new List<Type>() { 
														typeof(RegionSoudrznostiFeature)});
			
            FeatureRelations.Add(typeof(RegionSoudrznostiFeature),
                                    new List<Type>() { 
														typeof(StatFeature)});
			
            // VolebniOkrsek links to both Obec and Momc, and Momc itself links to Obec, so Obec
            // can be reached both directly and through Momc.
            FeatureRelations.Add(typeof(VolebniOkrsekFeature),
                                    new List<Type>() { 
														typeof(ObecFeature), typeof(MomcFeature)});
        }
        
        /// <summary>
        /// Singleton
        /// </summary>
        public static VfrFeatureContainer Instance
        {
            get
            {
                // The first read builds the lists; every later read returns the same object.
                if (instance == null)
                {
                    instance = new VfrFeatureContainer();
                }
                return instance;
            }
        }

        /// <summary>
        /// Vraci typ prvku s geometrii podle jeho kodu ISVFR
        /// </summary>
        /// <returns>Typ prvku s geometrii v dotNet</returns>
        /// <param name="code">Kod prvku s geometrii ISVFR</param>
        public Type GetFeatureTypeByCode(String code)
        {
            // Returns null when no type matches. Because both sides are lowercased, "ABC" and
            // "abc" find the same type. A null code throws NullReferenceException, because
            // code.ToLower() runs for each of the 24 types.
            return FeatureTypes.FirstOrDefault(
                                 f => GdbFeatureHelper.GetFeatureCode(f).ToLower() == code.ToLower());
        }
        
        /// <summary>
        /// Vraci typ prvku s geometrii podle nazvu.
        /// </summary>
        /// <returns>Typ prvku s geometrii v dotNet</returns>
        /// <param name="name">Nazev prvku s geometrii z definice datoveho modelu</param>
        public Type GetFeatureTypeByName(String name)
        {
            // Works the same way as GetFeatureTypeByCode but compares
            // GdbFeatureHelper.GetFeatureName. A null name throws, and a name that matches nothing
            // returns null.
            return FeatureTypes.FirstOrDefault(
                                 f => GdbFeatureHelper.GetFeatureName(f).ToLower() == name.ToLower());
        }
    }
}
#pragma warning restore 1591
