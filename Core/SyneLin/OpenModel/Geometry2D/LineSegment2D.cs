namespace SyneLin.OpenModel.Geometry2D
{
  /// <summary>
  /// A straight segment of a polyline in a plane.
  /// </summary>
  public class LineSegment2D : Segment2D
  {
  }
}
