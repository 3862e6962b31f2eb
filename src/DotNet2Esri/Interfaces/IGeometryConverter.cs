using System;

namespace RALRARIX.DotNet2Esri.Interfaces
{
    /// <summary>
    /// Prevod geometrie .NET prvku na Esri geometrii
    /// </summary>
    public interface IGeometryConverter
    {
        /// <summary>
        /// Prevede hodnotu geometrickeho pole prvku na Esri geometrii (null -> null).
        /// </summary>
        ESRI.ArcGIS.Geometry.IGeometry ToEsriGeometry(object geometryFieldValue);

        /// <summary>
        /// Vrati Esri typ geometrie k typu geometrie prvku (null nebo neznamy typ -> esriGeometryNull, tj. tabulka).
        /// </summary>
        ESRI.ArcGIS.Geometry.esriGeometryType GetEsriGeomType(Type customGeomType);
    }
}
