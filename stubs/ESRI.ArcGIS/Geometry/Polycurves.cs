// Stand-in for ArcObjects (ESRI.ArcGIS.Geometry): ring, polyline, polygon and geometry bag.
// Polygons and polylines keep their true circular arcs; Simplify orients rings the Esri way
// (exterior rings clockwise, holes counter-clockwise) and repairs invalid polygons with NetTopologySuite.
using System.Collections.Generic;
using System.Linq;
using NetTopologySuite.Algorithm;

namespace ESRI.ArcGIS.Geometry
{
    public class RingClass : IRing, ISegmentCollection, IPointCollection, IPointCollection4
    {
        internal readonly SegmentList Path = new SegmentList();

        public esriGeometryType GeometryType { get { return esriGeometryType.esriGeometryRing; } }
        public bool IsEmpty { get { return Path.Segments.Count == 0; } }
        public ISpatialReference SpatialReference { get; set; }

        public void Close()
        {
            Path.Close();
        }

        /// <summary>
        /// As in AddSegment below, before and after are ignored and the point is always appended,
        /// whereas ArcObjects inserts at the position they name when one is given.
        /// </summary>
        public void AddPoint(IPoint inPoint, ref object before, ref object after)
        {
            Path.AddPoint(inPoint);
        }

        public void AddSegment(ISegment inSegment, ref object before, ref object after)
        {
            Path.AddSegment(inSegment);
        }

        public void AddSegmentCollection(ISegmentCollection newSegments)
        {
            foreach (ISegment segment in PolylineClass.SegmentsOf(newSegments))
            {
                Path.AddSegment(segment);
            }
        }
    }

    public class PolylineClass : IPolyline5, ISegmentCollection, IPointCollection, IPointCollection4, ITopologicalOperator2
    {
        internal readonly List<SegmentList> Parts = new List<SegmentList>();

        public esriGeometryType GeometryType { get { return esriGeometryType.esriGeometryPolyline; } }
        public bool IsEmpty { get { return Parts.All(p => p.Segments.Count == 0); } }
        public ISpatialReference SpatialReference { get; set; }
        public bool IsKnownSimple { get; set; }

        internal static List<ISegment> SegmentsOf(ISegmentCollection collection)
        {
            RingClass ring = collection as RingClass;
            return ring != null ? ring.Path.Segments.ToList() : ((PolylineClass)collection).Parts.SelectMany(p => p.Segments).ToList();
        }

        public void AddPoint(IPoint inPoint, ref object before, ref object after)
        {
            if (Parts.Count == 0)
            {
                Parts.Add(new SegmentList());
            }
            Parts[Parts.Count - 1].AddPoint(inPoint);
        }

        /// <summary>Appends the segment to the last path, or starts a new path where it does not connect.</summary>
        public void AddSegment(ISegment inSegment, ref object before, ref object after)
        {
            SegmentList last = Parts.LastOrDefault();
            if (last == null || (last.End != null && !last.End.Equals2D(((ISegmentImpl)inSegment).From)))
            {
                last = new SegmentList();
                Parts.Add(last);
            }
            last.AddSegment(inSegment);
        }

        public void AddSegmentCollection(ISegmentCollection newSegments)
        {
            foreach (ISegment segment in SegmentsOf(newSegments))
            {
                object missing = null;
                AddSegment(segment, ref missing, ref missing);
            }
        }

        /// <summary>Removes zero-length segments and empty paths.</summary>
        public void Simplify()
        {
            foreach (SegmentList part in Parts)
            {
                // Zero length is tested here by exact coordinate equality, while ArcObjects
                // Simplify works within the spatial reference's XY tolerance.
                part.Segments.RemoveAll(s => s is LineSegment && ((ISegmentImpl)s).From.Equals2D(((ISegmentImpl)s).To));
            }
            Parts.RemoveAll(p => p.Segments.Count == 0);
            IsKnownSimple = true;
        }

        public void ConstructUnion(IEnumGeometry geometries)
        {
            NtsGeometry.Load(this, NtsGeometry.Union(geometries));
        }
    }

    public class PolygonClass : IPolygon, IGeometryCollection, ITopologicalOperator2
    {
        internal readonly List<RingClass> Rings = new List<RingClass>();

        public esriGeometryType GeometryType { get { return esriGeometryType.esriGeometryPolygon; } }
        public bool IsEmpty { get { return Rings.All(r => r.IsEmpty); } }
        public ISpatialReference SpatialReference { get; set; }
        public bool IsKnownSimple { get; set; }

        public int GeometryCount { get { return Rings.Count; } }

        public IGeometry get_Geometry(int index)
        {
            return Rings[index];
        }

        public void AddGeometry(IGeometry inGeometry, ref object before, ref object after)
        {
            Rings.Add((RingClass)inGeometry);
        }

        /// <summary>
        /// Closes the rings, drops those of fewer than 3 distinct vertices and orients them by nesting (exterior clockwise, holes
        /// counter-clockwise), keeping arcs. A polygon that is still invalid (self-intersections, overlaps)
        /// is rebuilt from NetTopologySuite's repair, densified.
        /// </summary>
        public void Simplify()
        {
            foreach (RingClass ring in Rings)
            {
                ring.Close();
            }
            Rings.RemoveAll(r => r.Path.Vertices().Distinct().Count() < 3);
            int[] depths;
            NetTopologySuite.Geometries.Geometry nts = NtsGeometry.ToNts(this, out depths);
            if (nts.IsValid)
            {
                for (int i = 0; i < Rings.Count; i++)
                {
                    bool isCCW = Orientation.IsCCW(Rings[i].Path.Vertices().ToArray());
                    if (isCCW == (depths[i] % 2 == 0))
                    {
                        Rings[i].Path.Reverse();
                    }
                }
            }
            else
            {
                // ArcObjects Simplify keeps true curves when it repairs a polygon; this stub's
                // repaired polygon does not.
                NtsGeometry.Load(this, NetTopologySuite.Geometries.Utilities.GeometryFixer.Fix(nts));
            }
            IsKnownSimple = true;
        }

        /// <summary>Union of the polygons in a geometry bag; disjoint polygons keep their rings (and arcs) as they are.</summary>
        public void ConstructUnion(IEnumGeometry geometries)
        {
            // Only a GeometryBagClass is accepted here, whereas ArcObjects accepts any
            // IEnumGeometry.
            List<IGeometry> members = ((GeometryBagClass)geometries).Members;
            List<NetTopologySuite.Geometries.Geometry> nts = members.Select(NtsGeometry.ToNts).ToList();
            bool disjoint = true;
            for (int i = 0; i < nts.Count && disjoint; i++)
            {
                for (int j = i + 1; j < nts.Count && disjoint; j++)
                {
                    disjoint = !nts[i].Intersects(nts[j]);
                }
            }
            if (disjoint)
            {
                Rings.Clear();
                Rings.AddRange(members.Cast<PolygonClass>().SelectMany(p => p.Rings));
            }
            else
            {
                NtsGeometry.Load(this, NtsGeometry.Union(geometries));
            }
        }
    }

    public class GeometryBagClass : IGeometryCollection, IEnumGeometry, IGeometry
    {
        internal readonly List<IGeometry> Members = new List<IGeometry>();

        public esriGeometryType GeometryType { get { return esriGeometryType.esriGeometryBag; } }
        public bool IsEmpty { get { return Members.Count == 0; } }
        public ISpatialReference SpatialReference { get; set; }

        public int GeometryCount { get { return Members.Count; } }

        public IGeometry get_Geometry(int index)
        {
            return Members[index];
        }

        public void AddGeometry(IGeometry inGeometry, ref object before, ref object after)
        {
            Members.Add(inGeometry);
        }
    }
}
