using System.Collections.Generic;

namespace SyneLin.GeometricItems
{
  /// <summary>
  /// A segment of a <see cref="Polyline"/>: its kind and parameters. A start takes (y, z), a line
  /// its end (y, z), an arc (radius, large-arc flag, sweep flag, end y, end z).
  /// </summary>
  public class Segment
  {
    public SegmentType Type { get; set; }

    public List<double> Parameters { get; set; } = new List<double>();

    public static Segment StartPoint(double x, double y) => new() { Type = SegmentType.Start2, Parameters = { x, y } };

    public static Segment LineSegment(double x, double y) => new() { Type = SegmentType.Line2, Parameters = { x, y } };

    public static Segment ArcSegment(double radius, double largeArcFlag, double sweepFlag, double x, double y) =>
      new() { Type = SegmentType.ArcCenter2, Parameters = { radius, largeArcFlag, sweepFlag, x, y } };
  }
}
