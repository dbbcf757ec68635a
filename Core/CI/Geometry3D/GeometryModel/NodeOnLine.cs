using CI.DataModel;

namespace CI.Geometry3D.GeometryModel
{
  /// <summary>
  /// A node at a point on a line.
  /// </summary>
  public class NodeOnLine : ModelItem
  {
    public IPointOnLine BasePointOnLine { get; set; }
  }
}
