using System;
using System.Collections.Generic;

namespace RALRARIX.VFR.GdbFeature
{
    /// <summary>
    /// Rozhraní pro třídu, uchovávající seznam GDB prvků.
    /// </summary>
    public interface IGdbFeaturesContainer
    {
        List<Type> FeatureTypes { get; set; }
        /// <summary>
        /// Keyed by feature type; each value lists the types related to it.
        /// </summary>
        Dictionary<Type, List<Type>> FeatureRelations { get; set; }

        Type GetFeatureTypeByName(string name);

        Type GetFeatureTypeByCode(string code);
    }
}
