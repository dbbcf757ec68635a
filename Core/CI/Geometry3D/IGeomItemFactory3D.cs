namespace CI.Geometry3D
{
  /// <summary>
  /// Creates the geometry items of a model and adds them to it.
  /// </summary>
  public interface IGeomItemFactory3D
  {
    IPoint3D CreatePoint(double x, double y, double z);

    ILineSegment3D CreateLineSegment(IPoint3D start, IPoint3D end);

    IPolyLine3D CreatePolyline();
  }
}
