using System;
using System.CodeDom.Compiler;
using System.Xml.Serialization;

namespace RALRARIX.VFR.Xml2DotNet.Gml
{
  /// <remarks/>
  [GeneratedCodeAttribute("xsd", "4.0.30319.1")]
  [SerializableAttribute()]
  [XmlTypeAttribute(Namespace="http://www.opengis.net/gml/3.2", IncludeInSchema=false)]
  public enum ItemsChoiceType
  {
    
    /// <remarks/>
    lowerCorner,
    
    /// <remarks/>
    pos,
    
    /// <remarks/>
    upperCorner,
  }
}
