/*
 * Contract for features whose values are read and written by field name, that are keyed by a long,
 * and that can list their child features. BaseFeature implements it by reflection.
 */
using System.Collections.Generic;

namespace RALRARIX.GdbFeature
{
    public interface IGdbFeature
    {
        object GetFieldValue(string fieldName);
        long GetPrimaryKeyValue();
        void SetFieldValue(string fieldName, object fieldValue);
        List<IGdbFeature> GetRelatedFeatures();
    }
}
