using System.Collections.Generic;

namespace SyneLin.GeometricItems
{
  /// <summary>
  /// A polyline of the section editors: a start segment and the segments that follow it.
  /// </summary>
  public class Polyline
  {
    public List<Segment> Segments { get; set; } = new List<Segment>();
  }
}
