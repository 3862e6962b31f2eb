namespace RALRARIX.DotNet2Esri
{
    /// <summary>
    /// Prostorove operatory prostorovych kontrol (nazvy odpovidaji hodnotam v konfiguracnim souboru velkymi pismeny)
    /// </summary>
    public enum SpatialRelOperationEnum
    {
        /// <summary>
        /// NONE is the first member and so the default value of the enum.
        /// </summary>
        NONE,
        WITHIN,
        CONTAINS
    }
}
