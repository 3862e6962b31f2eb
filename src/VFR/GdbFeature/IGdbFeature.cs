using System.Collections.Generic;

namespace RALRARIX.VFR.GdbFeature
{
    /// <summary>
    /// Rozhraní pro třídu, reprezentující uložitelný GDB prvek.
    /// </summary>
    public interface IGdbFeature
    {
        /// <summary>
        /// Vrací seznam objektů jiných tříd, které je možné uložit jen pokud je uložen tento prvek.
        /// </summary>
        /// <returns></returns>
        List<IGdbFeature> GetRelatedFeatures();

        /// <summary>
        /// Vrací hodnotu pole podle zadaného názvu pole.
        /// </summary>
        /// <param name="fieldName"></param>
        /// <returns></returns>
        object GetFieldValue(string fieldName);

        /// <summary>
        /// Nastaví hodnotu pole podle zadaného názvu pole
        /// </summary>
        /// <param name="fieldName"></param>
        /// <param name="fieldValue"></param>
        void SetFieldValue(string fieldName, object fieldValue);

        /// <summary>
        /// Vrací hodnotu primárního klíče.
        /// </summary>
        /// <returns></returns>
        long GetPrimaryKeyValue();
    }
}
