namespace CI.Geometry3D
{
  /// <summary>
  /// The kind of a segment of an outline.
  /// </summary>
  public enum SegmentType
  {
    Line,
    Arc,
    Bezier
  }
}
