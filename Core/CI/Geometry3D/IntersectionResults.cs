namespace CI.Geometry3D
{
  /// <summary>
  /// Where a point or segment lies against a line, a segment or an outline: on it at a point,
  /// crossing it, inside or outside, or not met at all.
  /// </summary>
  public enum IntersectionResults
  {
    None,
    Point,
    Inside,
    Outside,
    SegmentCrossed,
    NoIntersection,
    FoundNoCrossing,
    PointsNotAtSameSide,
    Out,
    insideRegion,
    onSegment,
    OnBorderNode,
    OnBorderCurve,
    TOUCH,
    Overlap,
  }
}
