using CI.DataModel;

namespace CI.Geometry3D.GeometryModel
{
  /// <summary>
  /// A node at a point in a region.
  /// </summary>
  public class NodeOnRegion : ModelItem
  {
    public IPoint3D BasePointOnRegion { get; set; }
  }
}
