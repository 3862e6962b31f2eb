/*
 * Converts GML geometry objects from the VFR XML model into ArcGIS geometries and reports which
 * ArcGIS geometry type each GML type maps to. ToEsriGeometry dispatches on the runtime type, and
 * the private converters build points, multipoints, polylines or polygons from them. Every
 * coordinate string goes through a space-split, invariant-culture parser that pairs numbers into
 * X/Y. Rings are built either from a plain position list or from curve members that mix line
 * strings, three-point arcs and circles. Multi-part results and polygons are simplified before
 * they are returned.
 */
using RALRARIX.DotNet2Esri.Interfaces;
using RALRARIX.VFR.Xml2DotNet.Gml;
using ESRI.ArcGIS.Geometry;
using NLog;
using System;
using System.Collections.Generic;
using System.Globalization;

namespace RALRARIX.Vfr2Esri
{
    /// <summary>
    /// Implements the geometry-converter contract, so the calling layer can ask both for a
    /// feature-class geometry type and for per-feature geometries. The class keeps no fields, so
    /// each call stands alone.
    /// </summary>
    public class Gml2EsriConverter : IGeometryConverter
    {
        /// <summary>
        /// A null input gives null. The type checks are separate ifs, not else-ifs, so the last
        /// matching branch sets the result, and an unmatched type falls through to null. Setting
        /// IsKnownSimple to false before Simplify makes ArcGIS actually run the simplification
        /// rather than trust a cached flag. This fixes ring orientation, removes duplicate vertices
        /// and resolves self-intersections.
        /// </summary>
        public ESRI.ArcGIS.Geometry.IGeometry ToEsriGeometry(object geometryFieldValue)
        {
            if (geometryFieldValue == null)
            {
                return null;
            }

            //inicializace return do metody na null
            ESRI.ArcGIS.Geometry.IGeometry retGeometry = null;

            if (geometryFieldValue is PointType)
            {
                retGeometry = this.GmlPointToEsriPoint((PointType)geometryFieldValue);
            }

            if (geometryFieldValue is MultiPointType)
            {
                retGeometry = this.GmlMultiPointToEsriMultiPoint(((MultiPointType)geometryFieldValue).pointMember);
                ((ITopologicalOperator2)retGeometry).IsKnownSimple = false;
                ((ITopologicalOperator2)retGeometry).Simplify();
            }

            // Single polygons and multi-surfaces both end up as one ArcGIS polygon. This matches
            // GetEsriGeomType, which maps both types to esriGeometryPolygon.
            if ((geometryFieldValue is PolygonType) || (geometryFieldValue is MultiSurfaceType))
            {
                //https://support.esri.com/en/technical-article/000005478
                //Member polygons of a multipolygon feature must be disjoint. If not, ArcGIS Geodatabase (Desktop or Engine) automatically converts the feature class to a polygon with islands.
                if (geometryFieldValue is PolygonType)
                {
                    retGeometry = this.GmlPolygonToEsriPolygon((PolygonType)geometryFieldValue);
                }
                else if (geometryFieldValue is MultiSurfaceType)
                {
                    retGeometry = this.GmlSurfaceMembersToEsriPolygon(((MultiSurfaceType)geometryFieldValue).surfaceMember);
                }
                // This branch is null-checked because GmlAbstractRingToEsriRing can return null
                // for a ring of neither known type. Simplify is also done again here after
                // GmlSurfaceMembersToEsriPolygon's union.
                if (retGeometry != null)
                {
                    ((ITopologicalOperator2)retGeometry).IsKnownSimple = false;
                    ((ITopologicalOperator2)retGeometry).Simplify();
                }
            }

            //https://support.esri.com/en/technical-article/000005471
            //In ArcGIS polyline items of the ITopologicalOperator interface treat curves as intersecting or overlapping even when they share an endpoint in common. This ensures that curves are snapped to one another before the operation is performed.
            if (geometryFieldValue is MultiCurveType)
            {
                retGeometry = this.GmlCurveMembersToEsriPolyline(((MultiCurveType)geometryFieldValue).curveMember);
                ((ITopologicalOperator2)retGeometry).IsKnownSimple = false;
                ((ITopologicalOperator2)retGeometry).Simplify();
            }

            return retGeometry;
        }

        /// <summary>
        /// Maps GML model types to the ArcGIS geometry type a feature class needs before any
        /// feature is converted. The mapping must stay in step with the branches of ToEsriGeometry,
        /// or stored shapes will not match the class. Any other type gives esriGeometryNull.
        /// </summary>
        public ESRI.ArcGIS.Geometry.esriGeometryType GetEsriGeomType(Type customGeomType)
        {
            if (customGeomType == typeof(PointType))
            {
                return esriGeometryType.esriGeometryPoint;
            }

            if (customGeomType == typeof(MultiPointType))
            {
                return esriGeometryType.esriGeometryMultipoint;
            }

            if (customGeomType == typeof(PolygonType))
            {
                return esriGeometryType.esriGeometryPolygon;
            }

            if (customGeomType == typeof(MultiSurfaceType))
            {
                return esriGeometryType.esriGeometryPolygon;
            }

            if (customGeomType == typeof(MultiCurveType))
            {
                return esriGeometryType.esriGeometryPolyline;
            }

            return esriGeometryType.esriGeometryNull;
        }

        /// <summary>
        /// Reads only the first two space-separated tokens of coords as X and Y, so "590297.36
        /// 1034128.71" gives X=590297.36 and Y=1034128.71. Invariant culture keeps '.' as the
        /// decimal separator whatever the machine locale. If either token fails to parse, null is
        /// returned instead of a point.
        /// </summary>
        private ESRI.ArcGIS.Geometry.IGeometry GmlPointToEsriPoint(PointType gmlPoint)
        {
            IPoint esriPoint = new PointClass();
            string[] splittedCoordinates = gmlPoint.Item.coords.Split(' ');

            double x, y;
            if (double.TryParse(splittedCoordinates[0], NumberStyles.Float, CultureInfo.InvariantCulture, out x) && double.TryParse(splittedCoordinates[1], NumberStyles.Float, CultureInfo.InvariantCulture, out y))
            {
                esriPoint.X = x;
                esriPoint.Y = y;
            }
            else
            {
                esriPoint = null;
            }

            return esriPoint;
        }

        /// <summary>
        /// Each point member is converted on its own through GmlPointToEsriPoint and appended in
        /// input order. The two Type.Missing values tell AddPoint to append at the end rather than
        /// before or after an index.
        /// </summary>
        private ESRI.ArcGIS.Geometry.IGeometry GmlMultiPointToEsriMultiPoint(PointPropertyType[] pointMembers)
        {
            IPointCollection multiPoint = new MultipointClass();

            for (int i = 0; i < pointMembers.Length; i++)
            {
                object missing = Type.Missing;
                object missing2 = Type.Missing;
                multiPoint.AddPoint(this.GmlPointToEsriPoint(pointMembers[i].Point) as IPoint, ref missing, ref missing2);
            }

            return multiPoint as IGeometry;
        }

        /// <summary>
        /// Only curve members whose item is a LineString are used, and each is read from its first
        /// Items entry as a position list. The straight segments of each member are appended to a
        /// single result polyline in member order. Members of any other curve type add nothing.
        /// </summary>
        private IPolyline5 GmlCurveMembersToEsriPolyline(CurvePropertyType[] curveMembers)
        {
            ISegmentCollection resultPolyline = new PolylineClass();

            for (int i = 0; i < curveMembers.Length; i++)
            {
                //LineStringType je deklarovan jako typ vnitrniho elementu <curveMember>
                LineStringType gmlLineString = curveMembers[i].Item as LineStringType;
                if (gmlLineString != null)
                {
                    DirectPositionListType gmlPositionList = gmlLineString.Items[0] as DirectPositionListType;

                    resultPolyline.AddSegmentCollection(GmlPosListToEsriPolyline(gmlPositionList.coords) as ISegmentCollection);
                }
            }

            return resultPolyline as IPolyline5;
        }

        /// <summary>
        /// Collects every converted member polygon into a geometry bag. The bag serves here as an
        /// IEnumGeometry source for ConstructUnion, which merges overlapping or touching members
        /// into one polygon. With exactly one member, that polygon is returned as is, without a
        /// union.
        /// </summary>
        private ESRI.ArcGIS.Geometry.IGeometry GmlSurfaceMembersToEsriPolygon(SurfacePropertyType[] surfaceMembers)
        {
            IGeometry retGeom = null;
            //2014_12_09: Muzu mit i jeden ctverec. z 13ti multipolygonu byly 3 se "sebezakoncickou".
            IGeometryCollection geomCollected = new GeometryBagClass() as IGeometryCollection;

            for (int i = 0; i < surfaceMembers.Length; i++)
            {
                //PolygonType je nasim jedinym typem <surfaceMember> elementu
                PolygonType gmlPoly = surfaceMembers[i].Item;
                if (gmlPoly != null)
                {
                    object missing = Type.Missing;
                    object missing2 = Type.Missing;
                    geomCollected.AddGeometry(this.GmlPolygonToEsriPolygon(gmlPoly), ref missing, ref missing2);
                }
            }

            //http://resources.arcgis.com/en/help/main/10.2/#/ConstructUnion_Method/0003000000n4000000/
            //http://wiki.gis.com/wiki/index.php/ConstructUnion
            if (geomCollected.GeometryCount > 1)
            {
                // ConstructUnion replaces the contents of the new polygon with the union of all
                // geometries in the bag. With members A and B, the result covers A∪B as a single
                // multipart or merged polygon.
                PolygonClass unionPolygon = new PolygonClass();
                ((ITopologicalOperator)unionPolygon).ConstructUnion(geomCollected as IEnumGeometry);

                retGeom = unionPolygon;
            }
            else
            {
                retGeom = geomCollected.get_Geometry(0);
            }

            return retGeom;
        }

        /// <summary>
        /// Builds the polygon ring by ring. The exterior is asked for clockwise orientation and
        /// each interior for counter-clockwise, which is the ArcGIS convention for outer rings and
        /// holes. The orientation only affects rings built from gml:Circle. The caller's Simplify
        /// then normalises the rest.
        /// </summary>
        private ESRI.ArcGIS.Geometry.IGeometry GmlPolygonToEsriPolygon(PolygonType gmlPolygon)
        {
            IPolygon polygon = new PolygonClass();
            IGeometryCollection polygonRings = polygon as IGeometryCollection;
            object missing, missing2;

            //Externals
            if (gmlPolygon.exterior != null)
            {
                missing = Type.Missing;
                missing2 = Type.Missing;
                polygonRings.AddGeometry(this.GmlAbstractRingToEsriRing(gmlPolygon.exterior, esriArcOrientation.esriArcClockwise), ref missing, ref missing2);
            }

            //Interiors
            if (gmlPolygon.interior != null)
            {
                foreach (AbstractRingPropertyType gmlInterior in gmlPolygon.interior)
                {
                    missing = Type.Missing;
                    missing2 = Type.Missing;
                    polygonRings.AddGeometry(this.GmlAbstractRingToEsriRing(gmlInterior, esriArcOrientation.esriArcCounterClockwise), ref missing, ref missing2);
                }
            }

            return polygon;
        }

        /// <summary>
        /// Builds a closed ring from a flat coordinate list. Coordinates are consumed lazily, so a
        /// parse error throws part-way through, after earlier points were already added. Close
        /// makes the ring end where it began, so the result is closed whether or not the list
        /// repeats its first point.
        /// </summary>
        private ESRI.ArcGIS.Geometry.IGeometry GmlPosListToEsriRing(string posList)
        {
            IRing esriRing = new RingClass();
            IPointCollection4 ringPoints = esriRing as IPointCollection4;

            foreach (double[] dubPair in this.CoordsListToDoublePairs(posList))
            {
                IPoint esriPoint = new PointClass();
                esriPoint.X = dubPair[0];
                esriPoint.Y = dubPair[1];
                object missing = Type.Missing;
                object missing2 = Type.Missing;
                ringPoints.AddPoint(esriPoint, ref missing, ref missing2);
            }

            esriRing.Close();

            return esriRing;
        }

        /// <summary>
        /// Same point-by-point construction as GmlPosListToEsriRing, but into an open polyline.
        /// Consecutive points become straight line segments, so "0 0 10 0 10 5" gives two segments.
        /// The result is also used as a segment source when building rings and multi-curves.
        /// </summary>
        private IPolyline5 GmlPosListToEsriPolyline(string coords)
        {
            IPointCollection4 points = new PolylineClass();

            foreach (double[] dubPair in this.CoordsListToDoublePairs(coords))
            {
                IPoint esriPoint = new PointClass();
                esriPoint.X = dubPair[0];
                esriPoint.Y = dubPair[1];
                object missing = Type.Missing;
                object missing2 = Type.Missing;
                points.AddPoint(esriPoint, ref missing, ref missing2);
            }

            return points as IPolyline5;
        }

        /// <summary>
        /// Lazy iterator that turns "x1 y1 x2 y2 ..." into [x1,y1], [x2,y2] pairs. readedNumbers
        /// counts how many numbers of the current pair are already read, 0 or 1. Because this is an
        /// iterator, every exception here is raised in the consumer's foreach, not at the call.
        /// </summary>
        private IEnumerable<double[]> CoordsListToDoublePairs(string coords)
        {
            int readedNumbers = 0;
            double[] doublePair = new double[2];

            bool isExceptionEnding = false;

            foreach (string singleCoord in coords.Split(' '))
            {
                //kontroly vstupu
                if (string.IsNullOrEmpty(singleCoord) || (singleCoord == string.Empty))
                {
                    // The split is on single spaces, so a leading, trailing or doubled space
                    // yields an empty token and ends enumeration with this exception.
                    throw new Exception("CoordsListToDoublePairs: vstupni hodnota cisla je prazdny nebo null retezec!");
                }
                //zpracovani vstupu
                switch (readedNumbers)
                {
                    //prvni souradnice dvojice
                    case 0:
                        if (!double.TryParse(singleCoord, NumberStyles.Float, CultureInfo.InvariantCulture, out doublePair[readedNumbers]))
                        {
                            isExceptionEnding = true;
                        }
                        else
                        {
                            readedNumbers++;
                        }
                        break;
                    //druha souradnice dvojice -> vratit a nulovat
                    case 1:
                        if (!double.TryParse(singleCoord, NumberStyles.Float, CultureInfo.InvariantCulture, out doublePair[readedNumbers]))
                        {
                            isExceptionEnding = true;
                        }
                        else
                        {
                            // A copy is yielded and a fresh buffer allocated afterwards, so pairs
                            // already handed to the caller are never overwritten by later numbers.
                            double[] retValue = new double[2] { doublePair[0], doublePair[1] };
                            readedNumbers = 0;
                            yield return retValue;
                            doublePair = new double[2];
                        }
                        break;
                    default:
                        throw new Exception("Nepredvidany stav programu - chyba!!");
                }

                if (isExceptionEnding)
                {
                    throw new Exception(string.Format("CoordsListToDoublePairs: nepodarilo se parsrovat double: {0}!", singleCoord));
                }
            }

            // An odd count of numbers leaves half a pair. For example, "1 2 3" yields [1,2], then
            // throws here after reading 3.
            if (readedNumbers != 0)
            {
                throw new Exception(string.Format("CoordsListToDoublePairs: nekonzistentni par souradnic! {0}|xxx", doublePair[0]));
            }
        }

        /// <summary>
        /// Eager counterpart of CoordsListToDoublePairs, used where the whole list must be counted
        /// or grouped before use. It steps through tokens two at a time, so "1 2 3 4" gives
        /// [[1,2],[3,4]]. Any token that fails to parse throws.
        /// </summary>
        private List<double[]> GmlPosListToPairsList(string coords)
        {
            if(string.IsNullOrEmpty(coords) || (coords == string.Empty))
            {
                throw new ArgumentException("Vstupni hodnota souradnic je prazdny nebo nulovy retezec!");
            }

            List<double[]> ptsArray = new List<double[]>();
            string[] singleCoords = coords.Split(' ');

            for (int i = 0; i < singleCoords.Length; i += 2)
            {
                double[] pair = new double[2];
                double first, second;

                if (double.TryParse(singleCoords[i], NumberStyles.Float, CultureInfo.InvariantCulture, out first) &&
                    double.TryParse(singleCoords[i + 1], NumberStyles.Float, CultureInfo.InvariantCulture, out second))
                {
                    pair[0] = first;
                    pair[1] = second;
                    ptsArray.Add(pair);
                }
                else
                {
                    throw new Exception("Nepodařilo se převést souřadnice z gml:posList na číselné hodnoty.");
                }
            }

            return ptsArray;
        }

        /// <summary>
        /// A LinearRing is built directly from its first position list and returned early, ignoring
        /// arcOrientation. A Ring is assembled from its curve members with the orientation passed
        /// on. An item of neither kind yields null.
        /// </summary>
        private ESRI.ArcGIS.Geometry.IGeometry GmlAbstractRingToEsriRing(AbstractRingPropertyType abstractRing, esriArcOrientation arcOrientation)
        {
            IGeometry retRing = null;
            
            LinearRingType simpleRing = abstractRing.Item as LinearRingType;
            RingType complexRing = abstractRing.Item as RingType;

            if ((simpleRing != null) && simpleRing.Items != null)
            {
                DirectPositionListType posList = simpleRing.Items[0] as DirectPositionListType;
                return this.GmlPosListToEsriRing(posList.coords);
            }

            /* Sample */
            /*
             <surfaceMember>
             *  <gml:Polygon>
             *      <exterior>
             *          <gml:LinearRing>
             *              <posList>590297.36 1034128.71 590297.42 1034128.71 590297.47 1034128.71 590296.5 1034130.14 590303.36 1034128.74 590308.13 1034131.69 590318.13 1034134.17 590297.36 1034128.71</posList>
             *          </gml:LinearRing>
             *      </exterior>
             *      <interior>
             *          <gml:Ring>
             *              <gml:curveMember>
             *                  <gml:LineString>
             *                      <gml:posList>590297.36 1034128.71 590297.42 1034128.71 590297.47 1034128.71 590296.5 1034130.14 590303.36 1034128.74 590308.13 1034131.69 590318.13 1034134.17 590297.36 1034128.71</gml:posList>
             *                  </gml:LineString>
             *              </gml:curveMember>
             *          </gml:Ring>
             *      </interior>
             *  </gml:Polygon>
             * </surfaceMember>
             */
            if (complexRing != null)
            {
                retRing = this.GmlRingToEsriRing(complexRing, arcOrientation);
            }

            return retRing;
        }

        /// <summary>
        /// Appends the segments of each curve member to one ring in member order. LineString
        /// members add straight segments. Curve members add arcs from their first ArcString and a
        /// full circle from their first Circle, when these are present.
        /// </summary>
        private IGeometry GmlRingToEsriRing(RingType gmlRing, esriArcOrientation arcOrientation)
        {
            ISegmentCollection ESRIRing = new RingClass();

            foreach (CurvePropertyType gmlCurvePropertyType in gmlRing.curveMember)
            {
                LineStringType gmlLineString = gmlCurvePropertyType.Item as LineStringType;
                CurveType gmlCurve = gmlCurvePropertyType.Item as CurveType;

                if (gmlLineString != null)
                {
                    ESRIRing.AddSegmentCollection(this.GmlLineStringToEsriSegmentCollection(gmlLineString));
                }
                else if (gmlCurve != null)
                {
                    object missing, missing2;

                    if (gmlCurve.segments.ItemsArcString != null)
                    {
                        var gmlArcString = gmlCurve.segments.ItemsArcString[0];
                        if (gmlArcString != null)
                        {
                            foreach (ISegment esriSegment in this.GmlArcStringToEsriCircularArcs(gmlArcString))
                            {
                                missing = Type.Missing;
                                missing2 = Type.Missing;
                                ESRIRing.AddSegment(esriSegment, ref missing, ref missing2);
                            }
                        }
                    }

                    if (gmlCurve.segments.ItemsCircle != null)
                    {
                        CircleType gmlCircle = gmlCurve.segments.ItemsCircle[0];
                        if (gmlCircle != null)
                        {
                            missing = Type.Missing;
                            missing2 = Type.Missing;
                            ESRIRing.AddSegment(this.GmlCircleToEsriSegment(gmlCircle, arcOrientation), ref missing, ref missing2);
                        }
                    }
                }
            }

            return ESRIRing as IGeometry;
        }

        /// <summary>
        /// A gml:Circle's position list is expected to hold exactly three points on the circle. Any
        /// other count throws. When Items is null, an unconstructed arc is returned.
        /// </summary>
        private ISegment GmlCircleToEsriSegment(CircleType gmlCircle, esriArcOrientation arcOrientation)
        {
            ICircularArc esriCircularArc = new CircularArcClass();

            if (gmlCircle.Items != null)
            {
                //<gml:Circle><gml:posList> obsahuje tri body kruznice.
                DirectPositionListType posList = gmlCircle.Items[0] as DirectPositionListType;
                List<double[]> points = this.GmlPosListToPairsList(posList.coords);

                if (points.Count != 3)
                {
                    throw new Exception("gml:Circle neni definován třemi body, nelze vytvořit křivku.");
                }

                IPoint p1 = new PointClass() { X = points[0][0], Y = points[0][1] };
                IPoint p2 = new PointClass() { X = points[1][0], Y = points[1][1] };
                IPoint p3 = new PointClass() { X = points[2][0], Y = points[2][1] };

                IConstructCircularArc arcConstruction = esriCircularArc as IConstructCircularArc;
                // The three-point construction is used only to find the center and radius of the
                // circle through p1, p2 and p3.
                arcConstruction.ConstructThreePoints(p1, p2, p3, true);

                // The circle is then rebuilt as a full circle from that center and radius. The
                // last argument of ConstructCircle says whether it runs counter-clockwise, so
                // clockwise for exteriors gives false and interiors get true.
                if (arcOrientation == esriArcOrientation.esriArcClockwise)
                {
                    arcConstruction.ConstructCircle(esriCircularArc.CenterPoint, esriCircularArc.Radius, false);
                }
                else
                {
                    arcConstruction.ConstructCircle(esriCircularArc.CenterPoint, esriCircularArc.Radius, true);
                }
            }

            return esriCircularArc as ISegment;
        }
        
        /// <summary>
        /// Splits the position list into consecutive three-point arcs sharing end points. Five
        /// points p0..p4 give arcs (p0,p1,p2) and (p2,p3,p4). Points after the last complete triple
        /// form no arc, so with four points only (p0,p1,p2) is built.
        /// </summary>
        private List<ISegment> GmlArcStringToEsriCircularArcs(ArcStringType gmlArcString)
        {
            List<ISegment> retSegs = new List<ISegment>();

            if (gmlArcString.Items != null)
            {
                List<IPoint> ESRIPoints = new List<IPoint>();

                DirectPositionListType coordLists = gmlArcString.Items[0] as DirectPositionListType;

                foreach (double[] dubPair in this.GmlPosListToPairsList(coordLists.coords))
                {
                    IPoint esriPoint = new PointClass();
                    esriPoint.X = dubPair[0];
                    esriPoint.Y = dubPair[1];
                    ESRIPoints.Add(esriPoint);

                    if (ESRIPoints.Count == 3)
                    {
                        IPoint beginPt = ESRIPoints[0];
                        IPoint intPt = ESRIPoints[1];
                        IPoint endPt = ESRIPoints[2];

                        ICircularArc esriSegment = new CircularArcClass();

                        (esriSegment as IConstructCircularArc).ConstructThreePoints(beginPt, intPt, endPt, false);

                        retSegs.Add(esriSegment as ISegment);

                        // Keeping the end point as the first point of the next triple makes
                        // adjacent arcs connect without gaps.
                        ESRIPoints.Clear();
                        ESRIPoints.Add(endPt);
                    }
                }
            }

            return retSegs;
        }

        /// <summary>
        /// Exposes a line string's straight segments as a segment collection so a ring can append
        /// them. Only the first entry of Items is read as the position list.
        /// </summary>
        private ISegmentCollection GmlLineStringToEsriSegmentCollection(LineStringType gmlLineString)
        {            
            DirectPositionListType gmlPosList = gmlLineString.Items[0] as DirectPositionListType;

            return this.GmlPosListToEsriPolyline(gmlPosList.coords) as ISegmentCollection;
        }
    }
}
