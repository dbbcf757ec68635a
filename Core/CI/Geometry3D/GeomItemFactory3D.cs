using CI.DataModel;

namespace CI.Geometry3D
{
  /// <summary>
  /// Creates points, segments and polylines in a model's containers, each getting the next Id of
  /// its kind.
  /// </summary>
  public class GeomItemFactory3D : IGeomItemFactory3D
  {
    private readonly ContainerStorage storage;

    public GeomItemFactory3D(ContainerStorage storage)
    {
      this.storage = storage;
    }

    public IPoint3D CreatePoint(double x, double y, double z)
    {
      return storage.Add<IPoint3D>(new Point3D(x, y, z));
    }

    public ILineSegment3D CreateLineSegment(IPoint3D start, IPoint3D end)
    {
      return storage.Add<ILineSegment3D>(new LineSegment3D { StartPoint = start, EndPoint = end });
    }

    public IPolyLine3D CreatePolyline()
    {
      return storage.Add<IPolyLine3D>(new PolyLine3D());
    }
  }
}
