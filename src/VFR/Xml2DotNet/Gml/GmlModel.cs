/*
 * Maps GML 3.2 geometry elements onto classes that XmlSerializer fills, all placed in the GML
 * namespace by XmlType. Where a property may hold several element kinds, its XmlElement attributes
 * tie each element name to a class, and the value's run-time type shows which one was read.
 * Points, line strings, rings, curves with segments, polygons and the Multi aggregates nest as in
 * GML, while coordinates and counts stay unparsed text.
 */
using System;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace RALRARIX.VFR.Xml2DotNet.Gml
{
  /// <summary>
  /// Root of the geometry types; the ring and curve segment bases below do not derive from it, so
  /// rings and segments carry no gml:id.
  /// </summary>
  [Serializable]
  [XmlType(Namespace = "http://www.opengis.net/gml/3.2")]
  public abstract class AbstractGMLType
  {
    /// <summary>
    /// Bound to the namespace-qualified gml:id attribute, so a plain unqualified id attribute is
    /// not read into it.
    /// </summary>
    [XmlAttribute("id", Form = XmlSchemaForm.Qualified, Namespace = "http://www.opengis.net/gml/3.2", DataType = "ID")]
    public string id { get; set; }
  }

  [Serializable]
  [XmlType(Namespace = "http://www.opengis.net/gml/3.2")]
  public abstract class AbstractGeometryType : AbstractGMLType
  {
    [XmlAttribute(DataType = "anyURI")]
    public string srsName { get; set; }

    [XmlAttribute(DataType = "positiveInteger")]
    public string srsDimension { get; set; }
  }

  [Serializable]
  [XmlType(Namespace = "http://www.opengis.net/gml/3.2")]
  public abstract class AbstractGeometricAggregateType : AbstractGeometryType
  {
    [XmlAttribute]
    public AggregationType aggregationType { get; set; }

    /// <summary>
    /// Specified-pattern flag: XmlSerializer sets it true when aggregationType is present and
    /// writes that attribute only when it is true, while XmlIgnore keeps the flag itself out of the
    /// XML.
    /// </summary>
    [XmlIgnore]
    public bool aggregationTypeSpecified { get; set; }
  }

  /// <summary>
  /// Common base that lets CurvePropertyType.Item hold either a LineStringType or a CurveType.
  /// </summary>
  [Serializable]
  [XmlType(Namespace = "http://www.opengis.net/gml/3.2")]
  public abstract class AbstractCurveType : AbstractGeometryType
  {
  }

  [Serializable]
  [XmlType(Namespace = "http://www.opengis.net/gml/3.2")]
  public abstract class AbstractSurfaceType : AbstractGeometryType
  {
  }

  [Serializable]
  [XmlType(Namespace = "http://www.opengis.net/gml/3.2")]
  public abstract class AbstractRingType
  {
  }

  /// <summary>
  /// Base of ArcStringType and LineStringSegmentType; CurveSegmentArrayPropertyType keeps these in
  /// separate typed arrays rather than as this base.
  /// </summary>
  [Serializable]
  [XmlType(Namespace = "http://www.opengis.net/gml/3.2")]
  public abstract class AbstractCurveSegmentType
  {
  }

  /// <summary>gml:pos, souřadnice "x y".</summary>
  [Serializable]
  [XmlType(Namespace = "http://www.opengis.net/gml/3.2")]
  public class DirectPositionType
  {
    [XmlAttribute(DataType = "anyURI")]
    public string srsName { get; set; }

    [XmlAttribute(DataType = "positiveInteger")]
    public string srsDimension { get; set; }

    /// <summary>
    /// The whole element text, not split into numbers, e.g. "10.5 20.25" for one 2D position.
    /// </summary>
    [XmlText]
    public string coords { get; set; }
  }

  /// <summary>gml:posList, souřadnice "x1 y1 x2 y2 ...".</summary>
  [Serializable]
  [XmlType(Namespace = "http://www.opengis.net/gml/3.2")]
  public class DirectPositionListType
  {
    [XmlAttribute(DataType = "anyURI")]
    public string srsName { get; set; }

    [XmlAttribute(DataType = "positiveInteger")]
    public string srsDimension { get; set; }

    /// <summary>
    /// Number of positions, not of numbers: with srsDimension 2, count "3" goes with six values in
    /// coords.
    /// </summary>
    [XmlAttribute]
    public string count { get; set; }

    [XmlText]
    public string coords { get; set; }
  }

  [Serializable]
  [XmlType(Namespace = "http://www.opengis.net/gml/3.2")]
  public class PointType : AbstractGeometryType
  {
    /// <summary>
    /// Filled only from a gml:pos child; any other child, which XmlSerializer skips, leaves Item
    /// null.
    /// </summary>
    [XmlElement("pos", typeof(DirectPositionType))]
    public DirectPositionType Item { get; set; }
  }

  [Serializable]
  [XmlType(Namespace = "http://www.opengis.net/gml/3.2")]
  public class PointPropertyType
  {
    /// <summary>
    /// Only an inline gml:Point is read; a member given by xlink:href alone leaves Point null.
    /// </summary>
    [XmlElement("Point")]
    public PointType Point { get; set; }
  }

  [Serializable]
  [XmlType(Namespace = "http://www.opengis.net/gml/3.2")]
  public class MultiPointType : AbstractGeometricAggregateType
  {
    [XmlElement("pointMember")]
    public PointPropertyType[] pointMember { get; set; }
  }

  [Serializable]
  [XmlType(Namespace = "http://www.opengis.net/gml/3.2")]
  public class LineStringType : AbstractCurveType
  {
    /// <summary>
    /// posList, pos and pointProperty may be mixed; each entry's run-time type
    /// (DirectPositionListType, DirectPositionType or PointPropertyType) tells which element it
    /// came from, and document order is kept.
    /// </summary>
    [XmlElement("posList", typeof(DirectPositionListType))]
    [XmlElement("pos", typeof(DirectPositionType))]
    [XmlElement("pointProperty", typeof(PointPropertyType))]
    public object[] Items { get; set; }
  }

  [Serializable]
  [XmlType(Namespace = "http://www.opengis.net/gml/3.2")]
  public class CurvePropertyType
  {
    /// <summary>
    /// Holds a LineStringType or a CurveType according to the child element's name.
    /// </summary>
    [XmlElement("LineString", typeof(LineStringType))]
    [XmlElement("Curve", typeof(CurveType))]
    public AbstractCurveType Item { get; set; }
  }

  [Serializable]
  [XmlType(Namespace = "http://www.opengis.net/gml/3.2")]
  public class MultiCurveType : AbstractGeometricAggregateType
  {
    [XmlElement("curveMember")]
    public CurvePropertyType[] curveMember { get; set; }
  }

  [Serializable]
  [XmlType(Namespace = "http://www.opengis.net/gml/3.2")]
  public class CurveType : AbstractCurveType
  {
    /// <summary>
    /// The gml:segments child; the curve's shape comes only from these segments.
    /// </summary>
    [XmlElement("segments")]
    public CurveSegmentArrayPropertyType segments { get; set; }
  }

  [Serializable]
  [XmlType(Namespace = "http://www.opengis.net/gml/3.2")]
  public class CurveSegmentArrayPropertyType
  {
    /// <summary>
    /// Segments are sorted by kind into three arrays, each in document order; the arrays record
    /// nothing about how arcs, circles and line segments alternate along the curve.
    /// </summary>
    [XmlElement("ArcString")]
    public ArcStringType[] ItemsArcString { get; set; }

    [XmlElement("Circle")]
    public CircleType[] ItemsCircle { get; set; }

    [XmlElement("LineStringSegment")]
    public LineStringSegmentType[] ItemsLineStringSegment { get; set; }
  }

  [Serializable]
  [XmlType(Namespace = "http://www.opengis.net/gml/3.2")]
  public class ArcStringType : AbstractCurveSegmentType
  {
    /// <summary>
    /// Sets circularArc3Points first so it stays when the interpolation attribute is absent;
    /// XmlSerializer overwrites it only when the attribute appears.
    /// </summary>
    public ArcStringType()
    {
      interpolation = CurveInterpolationType.circularArc3Points;
    }

    [XmlElement("posList", typeof(DirectPositionListType))]
    [XmlElement("pos", typeof(DirectPositionType))]
    [XmlElement("pointProperty", typeof(PointPropertyType))]
    public object[] Items { get; set; }

    [XmlAttribute]
    public CurveInterpolationType interpolation { get; set; }

    /// <summary>
    /// Arc count as text; n three-point arcs share their end points and use 2n+1 positions, e.g.
    /// numArc "2" with five positions.
    /// </summary>
    [XmlAttribute(DataType = "integer")]
    public string numArc { get; set; }
  }

  /// <summary>gml:Circle, v GML 3.2 odvozený z gml:ArcString (tři body kružnice).</summary>
  [Serializable]
  [XmlType(Namespace = "http://www.opengis.net/gml/3.2")]
  public class CircleType : ArcStringType
  {
  }

  [Serializable]
  [XmlType(Namespace = "http://www.opengis.net/gml/3.2")]
  public class LineStringSegmentType : AbstractCurveSegmentType
  {
    /// <summary>
    /// As in ArcStringType, the value set here stays unless an interpolation attribute overwrites
    /// it.
    /// </summary>
    public LineStringSegmentType()
    {
      interpolation = CurveInterpolationType.linear;
    }

    [XmlElement("posList", typeof(DirectPositionListType))]
    [XmlElement("pos", typeof(DirectPositionType))]
    [XmlElement("pointProperty", typeof(PointPropertyType))]
    public object[] Items { get; set; }

    [XmlAttribute]
    public CurveInterpolationType interpolation { get; set; }
  }

  [Serializable]
  [XmlType(Namespace = "http://www.opengis.net/gml/3.2")]
  public class LinearRingType : AbstractRingType
  {
    [XmlElement("posList", typeof(DirectPositionListType))]
    [XmlElement("pos", typeof(DirectPositionType))]
    [XmlElement("pointProperty", typeof(PointPropertyType))]
    public object[] Items { get; set; }
  }

  [Serializable]
  [XmlType(Namespace = "http://www.opengis.net/gml/3.2")]
  public class RingType : AbstractRingType
  {
    /// <summary>
    /// A ring made of curves, each a LineString or a Curve, which in GML follow one another to
    /// close the ring.
    /// </summary>
    [XmlElement("curveMember")]
    public CurvePropertyType[] curveMember { get; set; }
  }

  /// <summary>gml:exterior a gml:interior.</summary>
  [Serializable]
  [XmlType(Namespace = "http://www.opengis.net/gml/3.2")]
  public class AbstractRingPropertyType
  {
    /// <summary>
    /// Holds a LinearRingType or a RingType according to the child element's name.
    /// </summary>
    [XmlElement("LinearRing", typeof(LinearRingType))]
    [XmlElement("Ring", typeof(RingType))]
    public AbstractRingType Item { get; set; }
  }

  [Serializable]
  [XmlType(Namespace = "http://www.opengis.net/gml/3.2")]
  public class PolygonType : AbstractSurfaceType
  {
    [XmlElement("exterior")]
    public AbstractRingPropertyType exterior { get; set; }

    [XmlElement("interior")]
    public AbstractRingPropertyType[] interior { get; set; }
  }

  /// <summary>gml:surfaceMember, také pai:OriginalniHranice s holým gml:Polygon.</summary>
  [Serializable]
  [XmlType(Namespace = "http://www.opengis.net/gml/3.2")]
  public class SurfacePropertyType
  {
    /// <summary>
    /// Only a gml:Polygon child is mapped, so any other surface leaves Item null.
    /// </summary>
    [XmlElement("Polygon", typeof(PolygonType))]
    public PolygonType Item { get; set; }
  }

  [Serializable]
  [XmlType(Namespace = "http://www.opengis.net/gml/3.2")]
  public class MultiSurfaceType : AbstractGeometricAggregateType
  {
    [XmlElement("surfaceMember")]
    public SurfacePropertyType[] surfaceMember { get; set; }
  }
}
