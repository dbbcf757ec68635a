namespace CI.Geometry2D
{
  /// <summary>
  /// How two segments meet.
  /// </summary>
  public enum IntersectionInfo
  {
    NoIntersection,
    Intersection,
    Parallel
  }
}
