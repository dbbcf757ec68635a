namespace CI.Geometry3D
{
  /// <summary>
  /// A planar region bounded by its outline.
  /// </summary>
  public class Region3D : IRegion3D
  {
    public Region3D(IPolyLine3D outline)
    {
      Outline = outline;
    }

    public IPolyLine3D Outline { get; }
  }
}
