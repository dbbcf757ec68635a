namespace SyneLin.OpenModel.Geometry2D
{
  /// <summary>
  /// A segment of a polyline in a plane, from the end of the one before to its EndPoint.
  /// </summary>
  public abstract class Segment2D
  {
    public Point2D EndPoint { get; set; }
  }
}
