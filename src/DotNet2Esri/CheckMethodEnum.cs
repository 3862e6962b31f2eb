namespace RALRARIX.DotNet2Esri
{
    /// <summary>
    /// Metody prostorovych kontrol
    /// </summary>
    public enum CheckMethodEnum
    {
        /// <summary>
        /// Config values are matched to these names case-insensitively. ADD adds features rejected
        /// by the attribute check; VALIDATE filters the ones it accepted.
        /// </summary>
        ADD,
        VALIDATE
    }
}
