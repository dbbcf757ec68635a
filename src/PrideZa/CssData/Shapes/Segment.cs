/*
 * Abstract base for path segments; XmlInclude lets XmlSerializer handle both derived kinds.
 */
using System.CodeDom.Compiler;
using System.Xml.Serialization;

namespace PrideZa.CssData.Shapes;

[XmlInclude(typeof(CircularArcSegment))]
[XmlInclude(typeof(LineSegment))]
public abstract record Segment;
