/*
 * A straight segment stored only as its end point, which defaults to the origin.
 */
using System.CodeDom.Compiler;
using System.Xml.Serialization;

namespace PrideZa.CssData.Shapes;

public record LineSegment(Point2D EndPoint) : Segment
{
    public LineSegment() : this(new Point2D()) { }
}
