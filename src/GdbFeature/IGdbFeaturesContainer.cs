/*
 * Holds the known feature types and a map from each type to a list of types, and resolves a type
 * from a code or a name string.
 */
using System;
using System.Collections.Generic;

namespace RALRARIX.GdbFeature
{
    public interface IGdbFeaturesContainer
    {
        List<Type> FeatureTypes { get; set; }
        Dictionary<Type, List<Type>> FeatureRelations { get; set; }
        Type GetFeatureTypeByCode(string code);
        Type GetFeatureTypeByName(string name);
    }
}
