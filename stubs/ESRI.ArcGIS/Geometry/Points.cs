// Stand-in for ArcObjects (ESRI.ArcGIS.Geometry): point and multipoint.
using System.Collections.Generic;
using System.Linq;
using NetTopologySuite.Geometries;

namespace ESRI.ArcGIS.Geometry
{
    public class PointClass : IPoint
    {
        public double X { get; set; } = double.NaN;
        public double Y { get; set; } = double.NaN;
        public esriGeometryType GeometryType { get { return esriGeometryType.esriGeometryPoint; } }
        public bool IsEmpty { get { return double.IsNaN(X); } }
        public ISpatialReference SpatialReference { get; set; }
    }

    public class MultipointClass : IPointCollection, IPointCollection4, IGeometry, ITopologicalOperator2
    {
        internal readonly List<Coordinate> Points = new List<Coordinate>();

        public esriGeometryType GeometryType { get { return esriGeometryType.esriGeometryMultipoint; } }
        public bool IsEmpty { get { return Points.Count == 0; } }
        public ISpatialReference SpatialReference { get; set; }
        public bool IsKnownSimple { get; set; }

        /// <summary>
        /// The before and after arguments are ignored in this stub, so the point is always
        /// appended, whereas ArcObjects inserts it at the position they name when one is given.
        /// </summary>
        public void AddPoint(IPoint inPoint, ref object before, ref object after)
        {
            Points.Add(new Coordinate(inPoint.X, inPoint.Y));
        }

        /// <summary>Removes duplicate points.</summary>
        public void Simplify()
        {
            List<Coordinate> distinct = Points.Distinct().ToList();
            Points.Clear();
            Points.AddRange(distinct);
            IsKnownSimple = true;
        }

        public void ConstructUnion(IEnumGeometry geometries)
        {
            NtsGeometry.Load(this, NtsGeometry.Union(geometries));
        }
    }
}
