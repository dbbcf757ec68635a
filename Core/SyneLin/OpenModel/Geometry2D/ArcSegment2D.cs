namespace SyneLin.OpenModel.Geometry2D
{
  /// <summary>
  /// A circular arc of a polyline in a plane, through Point to its end point.
  /// </summary>
  public class ArcSegment2D : Segment2D
  {
    public Point2D Point { get; set; }
  }
}
