/*
 * An arc segment stores a radius, two flags and an end point; the empty constructor sets
 * everything to zero.
 */
using System.CodeDom.Compiler;
using System.Xml.Serialization;

namespace PrideZa.CssData.Shapes;

public record CircularArcSegment(double Radius, double LargeArcFlag, double SweepFlag, Point2D EndPoint) : Segment
{
    public CircularArcSegment() : this(0,0,0,new Point2D()) {
    }
}
