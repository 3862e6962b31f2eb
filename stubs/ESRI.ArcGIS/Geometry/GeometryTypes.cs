// Stand-in for ArcObjects (ESRI.ArcGIS.Geometry): geometry enums, interfaces and spatial references.
using System;

namespace ESRI.ArcGIS.Geometry
{
    public enum esriGeometryType
    {
        esriGeometryNull = 0,
        esriGeometryPoint = 1,
        esriGeometryMultipoint = 2,
        esriGeometryPolyline = 3,
        esriGeometryPolygon = 4,
        esriGeometryRing = 11,
        esriGeometryLine = 13,
        esriGeometryCircularArc = 14,
        esriGeometryBag = 17
    }

    public enum esriArcOrientation
    {
        esriArcClockwise = 0,
        esriArcCounterClockwise = 1
    }

    public interface ISpatialReference
    {
        int FactoryCode { get; }
    }

    public interface ISpatialReferenceFactory3
    {
        ISpatialReference CreateSpatialReference(int factoryCode);
    }

    public interface IGeometry
    {
        esriGeometryType GeometryType { get; }
        ISpatialReference SpatialReference { get; set; }
        bool IsEmpty { get; }
    }

    public interface IPoint : IGeometry
    {
        double X { get; set; }
        double Y { get; set; }
    }

    public interface IPointCollection
    {
        void AddPoint(IPoint inPoint, ref object before, ref object after);
    }

    public interface IPointCollection4
    {
        void AddPoint(IPoint inPoint, ref object before, ref object after);
    }

    /// <summary>
    /// Segments here carry only the IGeometry members, whereas the ArcObjects ISegment also exposes
    /// curve members such as its from point, to point and length.
    /// </summary>
    public interface ISegment : IGeometry
    {
    }

    public interface ISegmentCollection
    {
        void AddSegment(ISegment inSegment, ref object before, ref object after);
        void AddSegmentCollection(ISegmentCollection newSegments);
    }

    public interface ICircularArc
    {
        IPoint CenterPoint { get; }
        double Radius { get; }
    }

    public interface IConstructCircularArc
    {
        void ConstructThreePoints(IPoint from, IPoint middle, IPoint to, bool useExistingEndpoints);
        void ConstructCircle(IPoint centerPoint, double radius, bool isCCW);
    }

    public interface IRing : IGeometry
    {
        void Close();
    }

    public interface IPolyline5 : IGeometry
    {
    }

    public interface IPolygon : IGeometry
    {
    }

    public interface IGeometryCollection
    {
        int GeometryCount { get; }
        IGeometry get_Geometry(int index);
        void AddGeometry(IGeometry inGeometry, ref object before, ref object after);
    }

    public interface IEnumGeometry
    {
    }

    public interface ITopologicalOperator
    {
        void ConstructUnion(IEnumGeometry geometries);
        void Simplify();
    }

    public interface ITopologicalOperator2 : ITopologicalOperator
    {
        bool IsKnownSimple { set; }
    }

    /// <summary>Creates predefined spatial references by their EPSG/Esri factory code.</summary>
    public class SpatialReferenceEnvironmentClass : ISpatialReferenceFactory3
    {
        public ISpatialReference CreateSpatialReference(int factoryCode)
        {
            switch (factoryCode)
            {
                case 5514: //S-JTSK / Krovak East North
                    return new ProjectedCoordinateSystem(5514);
                // Only factory code 5514 is accepted, and any other code throws ArgumentException,
                // whereas the ArcObjects environment builds any of its predefined coordinate
                // systems from its factory code.
                default:
                    throw new ArgumentException(string.Format("The spatial reference {0} is not supported by this stand-in.", factoryCode));
            }
        }
    }

    internal class ProjectedCoordinateSystem : ISpatialReference
    {
        internal ProjectedCoordinateSystem(int factoryCode)
        {
            FactoryCode = factoryCode;
        }

        public int FactoryCode { get; private set; }
    }
}
