namespace CI.Geometry3D
{
  /// <summary>
  /// A planar region bounded by its outline.
  /// </summary>
  public interface IRegion3D
  {
    IPolyLine3D Outline { get; }
  }
}
