// Stand-in for ArcObjects (ESRI.ArcGIS.Geometry), internals: conversion to and from NetTopologySuite
// (used for topology and spatial predicates, arcs densified) and the binary form a shape is stored in
// (arcs kept exactly).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using NetTopologySuite.Geometries;
using NetTopologySuite.Operation.Union;

namespace ESRI.ArcGIS.Geometry
{
    internal static class NtsGeometry
    {
        private static readonly GeometryFactory Factory = new GeometryFactory();

        internal static NetTopologySuite.Geometries.Geometry ToNts(IGeometry geometry)
        {
            int[] depths;
            switch (geometry)
            {
                case PointClass p:
                    return double.IsNaN(p.X) ? Factory.CreatePoint() : Factory.CreatePoint(new Coordinate(p.X, p.Y));
                case MultipointClass m:
                    return Factory.CreateMultiPointFromCoords(m.Points.ToArray());
                case PolylineClass l:
                    return Factory.CreateMultiLineString(l.Parts.Select(p => p.Vertices()).Where(v => v.Count > 1)
                        .Select(v => Factory.CreateLineString(v.ToArray())).ToArray());
                case PolygonClass pg:
                    return ToNts(pg, out depths);
                case GeometryBagClass b:
                    return Factory.CreateGeometryCollection(b.Members.Select(ToNts).ToArray());
                default:
                    throw new NotSupportedException(string.Format("Geometry {0} is not supported here.", geometry.GeometryType));
            }
        }

        /// <summary>
        /// A polygon from its rings: a ring inside an even number of other rings is an exterior ring, one inside
        /// an odd number is a hole of the smallest exterior ring around it. depths[i] is the nesting depth of ring i.
        /// </summary>
        internal static NetTopologySuite.Geometries.Geometry ToNts(PolygonClass polygon, out int[] depths)
        {
            List<LinearRing> rings = new List<LinearRing>();
            foreach (RingClass ring in polygon.Rings)
            {
                List<Coordinate> v = ring.Path.Vertices();
                if (v.Count > 0 && !v[0].Equals2D(v[v.Count - 1]))
                {
                    v.Add(v[0].Copy());
                }
                rings.Add(v.Count > 3 ? Factory.CreateLinearRing(v.ToArray()) : null);
            }
            Polygon[] areas = rings.Select(r => r == null ? null : Factory.CreatePolygon(r)).ToArray();
            depths = new int[rings.Count];
            for (int i = 0; i < rings.Count; i++)
            {
                for (int j = 0; j < rings.Count; j++)
                {
                    if (i != j && areas[i] != null && areas[j] != null && areas[j].Contains(areas[i]))
                    {
                        depths[i]++;
                    }
                }
            }
            List<Polygon> result = new List<Polygon>();
            for (int i = 0; i < rings.Count; i++)
            {
                // A ring is taken as exterior or as a hole by its nesting depth alone, and its
                // orientation is ignored. ArcObjects reads a clockwise ring as exterior and a
                // counterclockwise ring as interior.
                if (areas[i] == null || depths[i] % 2 == 1)
                {
                    continue;
                }
                int shell = i;
                int[] d = depths;
                LinearRing[] holes = Enumerable.Range(0, rings.Count)
                    .Where(h => areas[h] != null && d[h] == d[shell] + 1 && areas[shell].Contains(areas[h])).Select(h => rings[h]).ToArray();
                result.Add(Factory.CreatePolygon(rings[i], holes));
            }
            return result.Count == 1 ? (NetTopologySuite.Geometries.Geometry)result[0] : Factory.CreateMultiPolygon(result.ToArray());
        }

        internal static NetTopologySuite.Geometries.Geometry Union(IEnumGeometry geometries)
        {
            return UnaryUnionOp.Union(ToNts((GeometryBagClass)geometries));
        }

        /// <summary>Replaces the content of the target with the (straight-segment) parts of an NTS geometry.</summary>
        internal static void Load(IGeometry target, NetTopologySuite.Geometries.Geometry nts)
        {
            // NTS geometries hold only straight segments, so any circular arc in a shape that went
            // through a topological operation here comes back as vertices joined by straight
            // lines. ArcObjects topological operators keep true curves.
            List<NetTopologySuite.Geometries.Geometry> parts = Enumerable.Range(0, nts.NumGeometries).Select(nts.GetGeometryN).Where(g => !g.IsEmpty).ToList();
            switch (target)
            {
                case MultipointClass m:
                    m.Points.Clear();
                    m.Points.AddRange(parts.OfType<Point>().Select(p => p.Coordinate));
                    break;
                case PolylineClass l:
                    l.Parts.Clear();
                    l.Parts.AddRange(parts.OfType<LineString>().Select(s => Chain(s.Coordinates)));
                    break;
                case PolygonClass pg:
                    pg.Rings.Clear();
                    foreach (Polygon p in parts.OfType<Polygon>())
                    {
                        pg.Rings.Add(Ring(p.Shell.Coordinates, false));
                        pg.Rings.AddRange(p.Holes.Select(h => Ring(h.Coordinates, true)));
                    }
                    break;
            }
        }

        private static SegmentList Chain(Coordinate[] coordinates)
        {
            SegmentList chain = new SegmentList();
            foreach (Coordinate c in coordinates)
            {
                chain.AddPoint(new PointClass() { X = c.X, Y = c.Y });
            }
            return chain;
        }

        private static RingClass Ring(Coordinate[] coordinates, bool ccw)
        {
            RingClass ring = new RingClass();
            foreach (Coordinate c in NetTopologySuite.Algorithm.Orientation.IsCCW(coordinates) == ccw ? coordinates : Enumerable.Reverse(coordinates))
            {
                ring.Path.AddPoint(new PointClass() { X = c.X, Y = c.Y });
            }
            return ring;
        }
    }

    /// <summary>The stored form of a shape: type, then points or parts of line and arc segments.</summary>
    internal static class GeometryBlob
    {
        internal static byte[] Write(IGeometry geometry)
        {
            using (MemoryStream stream = new MemoryStream())
            using (BinaryWriter w = new BinaryWriter(stream))
            {
                w.Write((byte)geometry.GeometryType);
                switch (geometry)
                {
                    case PointClass p:
                        w.Write(p.X);
                        w.Write(p.Y);
                        break;
                    case MultipointClass m:
                        w.Write(m.Points.Count);
                        foreach (Coordinate c in m.Points)
                        {
                            w.Write(c.X);
                            w.Write(c.Y);
                        }
                        break;
                    case PolylineClass l:
                        WriteParts(w, l.Parts);
                        break;
                    case PolygonClass pg:
                        WriteParts(w, pg.Rings.Select(r => r.Path).ToList());
                        break;
                    default:
                        throw new NotSupportedException(string.Format("Geometry {0} cannot be stored.", geometry.GeometryType));
                }
                w.Flush();
                return stream.ToArray();
            }
        }

        private static void WriteParts(BinaryWriter w, List<SegmentList> parts)
        {
            w.Write(parts.Count);
            foreach (SegmentList part in parts)
            {
                w.Write(part.Segments.Count);
                foreach (ISegment segment in part.Segments)
                {
                    ISegmentImpl s = (ISegmentImpl)segment;
                    CircularArcClass arc = segment as CircularArcClass;
                    bool isArc = arc != null && !arc.IsLine;
                    w.Write(isArc);
                    w.Write(s.From.X);
                    w.Write(s.From.Y);
                    w.Write(s.To.X);
                    w.Write(s.To.Y);
                    if (isArc)
                    {
                        w.Write(arc.Center.X);
                        w.Write(arc.Center.Y);
                        w.Write(arc.IsCCW);
                    }
                }
            }
        }

        internal static IGeometry Read(byte[] blob, ISpatialReference spatialReference)
        {
            using (BinaryReader r = new BinaryReader(new MemoryStream(blob)))
            {
                IGeometry geometry;
                switch ((esriGeometryType)r.ReadByte())
                {
                    case esriGeometryType.esriGeometryPoint:
                        geometry = new PointClass() { X = r.ReadDouble(), Y = r.ReadDouble() };
                        break;
                    case esriGeometryType.esriGeometryMultipoint:
                        MultipointClass m = new MultipointClass();
                        for (int n = r.ReadInt32(); n > 0; n--)
                        {
                            m.Points.Add(new Coordinate(r.ReadDouble(), r.ReadDouble()));
                        }
                        geometry = m;
                        break;
                    case esriGeometryType.esriGeometryPolyline:
                        PolylineClass l = new PolylineClass();
                        l.Parts.AddRange(ReadParts(r));
                        geometry = l;
                        break;
                    default:
                        PolygonClass pg = new PolygonClass();
                        foreach (SegmentList part in ReadParts(r))
                        {
                            RingClass ring = new RingClass();
                            ring.Path.Segments.AddRange(part.Segments);
                            pg.Rings.Add(ring);
                        }
                        geometry = pg;
                        break;
                }
                geometry.SpatialReference = spatialReference;
                return geometry;
            }
        }

        private static IEnumerable<SegmentList> ReadParts(BinaryReader r)
        {
            List<SegmentList> parts = new List<SegmentList>();
            for (int p = r.ReadInt32(); p > 0; p--)
            {
                SegmentList part = new SegmentList();
                for (int n = r.ReadInt32(); n > 0; n--)
                {
                    bool isArc = r.ReadBoolean();
                    Coordinate from = new Coordinate(r.ReadDouble(), r.ReadDouble()), to = new Coordinate(r.ReadDouble(), r.ReadDouble());
                    part.AddSegment(isArc ? (ISegment)CircularArcClass.Create(from, to, new Coordinate(r.ReadDouble(), r.ReadDouble()), r.ReadBoolean())
                        : new LineSegment(from, to));
                }
                parts.Add(part);
            }
            return parts;
        }
    }
}
