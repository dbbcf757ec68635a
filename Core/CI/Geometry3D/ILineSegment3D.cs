namespace CI.Geometry3D
{
  /// <summary>
  /// A straight segment.
  /// </summary>
  public interface ILineSegment3D : ISegment3D
  {
  }
}
