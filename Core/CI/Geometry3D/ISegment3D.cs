namespace CI.Geometry3D
{
  /// <summary>
  /// A segment of a line in 3D space, from its start point to its end point.
  /// </summary>
  public interface ISegment3D
  {
    IPoint3D StartPoint { get; set; }

    IPoint3D EndPoint { get; set; }

    SegmentType SegmentType { get; }
  }
}
