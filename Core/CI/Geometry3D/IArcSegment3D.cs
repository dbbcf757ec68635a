namespace CI.Geometry3D
{
  /// <summary>
  /// A circular arc from its start point through a point on it to its end point.
  /// </summary>
  public interface IArcSegment3D : ISegment3D
  {
    IPoint3D Point { get; set; }
  }
}
