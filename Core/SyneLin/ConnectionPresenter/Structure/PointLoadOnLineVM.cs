using CI.DataModel;
using CI.Geometry3D;
using CI.StructModel.Loading;

namespace SyneLin.ConnectionPresenter.Structure
{
  /// <summary>
  /// A point load on a member's line as the 3D view shows it: the load, its load case and the
  /// line's system.
  /// </summary>
  public class PointLoadOnLineVM : IModelItem
  {
    public PointLoadOnLineVM(IModelItem loadCase, IPointLoadOnLine pointLoad, IMatrix44 polylineLCS)
    {
      LoadCase = loadCase;
      PointLoad = pointLoad;
      PolylineLCS = polylineLCS;
    }

    public IModelItem LoadCase { get; }

    public IPointLoadOnLine PointLoad { get; }

    public IMatrix44 PolylineLCS { get; }

    public int Id { get => PointLoad.Id; set { } }

    public string Name { get => PointLoad.Name; set { } }
  }
}
