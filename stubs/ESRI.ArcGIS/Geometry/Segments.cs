// Stand-in for ArcObjects (ESRI.ArcGIS.Geometry): segments (straight lines and true circular arcs) and the
// segment chains that rings and polyline paths are made of. Arcs are kept as arcs; they are only densified
// (within a 1 mm chord tolerance) where a vertex list is needed, e.g. for spatial predicates.
using System;
using System.Collections.Generic;
using NetTopologySuite.Geometries;

namespace ESRI.ArcGIS.Geometry
{
    internal interface ISegmentImpl
    {
        Coordinate From { get; }
        Coordinate To { get; }
        /// <summary>Appends the vertices after From, up to and including To.</summary>
        void AppendVertices(List<Coordinate> vertices);
        ISegment Reversed();
    }

    internal class LineSegment : ISegment, ISegmentImpl
    {
        internal LineSegment(Coordinate from, Coordinate to)
        {
            From = from;
            To = to;
        }

        public Coordinate From { get; private set; }
        public Coordinate To { get; private set; }
        public esriGeometryType GeometryType { get { return esriGeometryType.esriGeometryLine; } }
        public bool IsEmpty { get { return false; } }
        public ISpatialReference SpatialReference { get; set; }

        public void AppendVertices(List<Coordinate> vertices)
        {
            vertices.Add(To);
        }

        public ISegment Reversed()
        {
            return new LineSegment(To, From);
        }
    }

    public class CircularArcClass : ICircularArc, IConstructCircularArc, ISegment, ISegmentImpl
    {
        private const double ChordTolerance = 0.001;
        private Coordinate _from, _to, _center;
        private bool _isCCW;
        private bool _isLine;

        public esriGeometryType GeometryType { get { return esriGeometryType.esriGeometryCircularArc; } }
        /// <summary>
        /// IsEmpty is always false here, even for an arc that has never been constructed and whose
        /// coordinates are still null, whereas an ArcObjects arc reports itself empty until it is
        /// defined.
        /// </summary>
        public bool IsEmpty { get { return false; } }
        public ISpatialReference SpatialReference { get; set; }

        Coordinate ISegmentImpl.From { get { return _from; } }
        Coordinate ISegmentImpl.To { get { return _to; } }
        internal Coordinate Center { get { return _center; } }
        internal bool IsCCW { get { return _isCCW; } }
        internal bool IsLine { get { return _isLine; } }

        public IPoint CenterPoint { get { return new PointClass() { X = _center.X, Y = _center.Y }; } }

        public double Radius { get { return _isLine ? double.PositiveInfinity : _center.Distance(_from); } }

        internal static CircularArcClass Create(Coordinate from, Coordinate to, Coordinate center, bool isCCW)
        {
            return new CircularArcClass() { _from = from, _to = to, _center = center, _isCCW = isCCW };
        }

        public void ConstructThreePoints(IPoint from, IPoint middle, IPoint to, bool useExistingEndpoints)
        {
            Coordinate a = new Coordinate(from.X, from.Y), b = new Coordinate(middle.X, middle.Y), c = new Coordinate(to.X, to.Y);
            _from = a;
            _to = c;
            _isLine = false;
            if (a.Equals2D(c))
            {
                //closed circle: the centre halves the diameter a-b
                _center = new Coordinate((a.X + b.X) / 2, (a.Y + b.Y) / 2);
                _isCCW = true;
                return;
            }
            //circumcentre, computed relative to a for precision
            double bx = b.X - a.X, by = b.Y - a.Y, cx = c.X - a.X, cy = c.Y - a.Y;
            double d = 2 * (bx * cy - by * cx);
            if (Math.Abs(d) < 1e-12 * (bx * bx + by * by + cx * cx + cy * cy))
            {
                _isLine = true;
                _center = new Coordinate(double.NaN, double.NaN);
                return;
            }
            double b2 = bx * bx + by * by, c2 = cx * cx + cy * cy;
            _center = new Coordinate(a.X + (cy * b2 - by * c2) / d, a.Y + (bx * c2 - cx * b2) / d);
            _isCCW = d > 0;
        }

        public void ConstructCircle(IPoint centerPoint, double radius, bool isCCW)
        {
            _center = new Coordinate(centerPoint.X, centerPoint.Y);
            _from = new Coordinate(_center.X + radius, _center.Y);
            _to = _from.Copy();
            _isCCW = isCCW;
            _isLine = false;
        }

        /// <summary>Signed central angle: positive counter-clockwise; a full circle when From equals To.</summary>
        private double CentralAngle()
        {
            double a0 = Math.Atan2(_from.Y - _center.Y, _from.X - _center.X);
            double s = Math.Atan2(_to.Y - _center.Y, _to.X - _center.X) - a0;
            if (_isCCW)
            {
                while (s <= 0) s += 2 * Math.PI;
            }
            else
            {
                while (s >= 0) s -= 2 * Math.PI;
            }
            return s;
        }

        void ISegmentImpl.AppendVertices(List<Coordinate> vertices)
        {
            if (!_isLine)
            {
                double r = Radius, sweep = CentralAngle();
                double step = r > ChordTolerance ? 2 * Math.Acos(1 - ChordTolerance / r) : Math.PI / 2;
                int n = (int)Math.Min(720, Math.Max(4 * Math.Abs(sweep) / (2 * Math.PI), Math.Ceiling(Math.Abs(sweep) / step)));
                double a0 = Math.Atan2(_from.Y - _center.Y, _from.X - _center.X);
                for (int i = 1; i < n; i++)
                {
                    double a = a0 + sweep * i / n;
                    vertices.Add(new Coordinate(_center.X + r * Math.Cos(a), _center.Y + r * Math.Sin(a)));
                }
            }
            vertices.Add(_to);
        }

        ISegment ISegmentImpl.Reversed()
        {
            return new CircularArcClass() { _from = _to, _to = _from, _center = _center, _isCCW = !_isCCW, _isLine = _isLine };
        }
    }

    /// <summary>A chain of segments: the content of a ring or of one polyline path.</summary>
    internal class SegmentList
    {
        internal readonly List<ISegment> Segments = new List<ISegment>();
        private Coordinate _start;

        internal Coordinate Start { get { return Segments.Count > 0 ? ((ISegmentImpl)Segments[0]).From : _start; } }
        internal Coordinate End { get { return Segments.Count > 0 ? ((ISegmentImpl)Segments[Segments.Count - 1]).To : _start; } }

        internal void AddPoint(IPoint point)
        {
            Coordinate c = new Coordinate(point.X, point.Y);
            if (End == null)
            {
                _start = c;
            }
            else
            {
                Segments.Add(new LineSegment(End, c));
            }
        }

        internal void AddSegment(ISegment segment)
        {
            Segments.Add(segment);
        }

        internal void Close()
        {
            if (Segments.Count > 0 && !Start.Equals2D(End))
            {
                Segments.Add(new LineSegment(End, Start));
            }
        }

        internal void Reverse()
        {
            Segments.Reverse();
            for (int i = 0; i < Segments.Count; i++)
            {
                Segments[i] = ((ISegmentImpl)Segments[i]).Reversed();
            }
        }

        /// <summary>The vertices, arcs densified; a gap between two segments is bridged by a straight line.</summary>
        internal List<Coordinate> Vertices()
        {
            List<Coordinate> vertices = new List<Coordinate>();
            if (Start != null)
            {
                vertices.Add(Start);
            }
            foreach (ISegmentImpl segment in Segments)
            {
                if (!vertices[vertices.Count - 1].Equals2D(segment.From))
                {
                    vertices.Add(segment.From);
                }
                segment.AppendVertices(vertices);
            }
            return vertices;
        }
    }
}
