namespace RALRARIX.DotNet2Esri.Interfaces
{
    /// <summary>
    /// Update prvku v Esri gdb (update se provadi jako delete a insert)
    /// </summary>
    public interface IEsriGdbUpdater
    {
    }
}
