using RALRARIX.VFR.GdbFeature;
using System;
using System.Collections.Generic;
using System.Linq;

namespace RALRARIX.DotNet2Esri.SystemFeatures
{
    /// <summary>
    /// Kintejner všech dostupných systémovych VFR tříd. Singleton
    /// </summary>
    public sealed class SysFeaturesContainer : IGdbFeaturesContainer
    {
        /// <summary>
        /// The single shared instance, created on first read of Instance.
        /// </summary>
        private static SysFeaturesContainer instance = null;
        public List<Type> FeatureTypes { get; set; }
        public Dictionary<Type, List<Type>> FeatureRelations { get; set; }

        /// <summary>
        /// Private, so Instance is the only way to get one; it registers WriteSkipLogFeature alone
        /// and no relations.
        /// </summary>
        private SysFeaturesContainer()
        {
            this.FeatureTypes = new List<Type>();

            this.FeatureTypes.Add(typeof(WriteSkipLogFeature));

            this.FeatureRelations = new Dictionary<Type, List<Type>>();
        }

        public static SysFeaturesContainer Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new SysFeaturesContainer();
                }
                return instance;
            }
        }

        /// <summary>
        /// Najde VFR třídu prvku podle dklárovaného kódu
        /// </summary>
        /// <param name="code">Kód prvku dle standardu</param>
        /// <returns></returns>
        public Type GetFeatureTypeByCode(string code)
        {
            // Case is ignored on both sides; returns null when no type matches, and a null code
            // throws.
            return this.FeatureTypes.FirstOrDefault<Type>(f => GdbFeatureHelper.GetFeatureCode(f).ToLower() == code.ToLower());
        }
        /// <summary>
        /// Namde VFR třídu prvku podle deklarované spisovné podoby tejpu prvku
        /// </summary>
        /// <param name="name">Spisovná podoba typu prvku</param>
        /// <returns></returns>
        public Type GetFeatureTypeByName(string name)
        {

            // Case is ignored; returns null when nothing matches, and a null name throws.
            return this.FeatureTypes.FirstOrDefault<Type>(f => GdbFeatureHelper.GetFeatureName(f).ToLower() == name.ToLower());

        }

    }
}
