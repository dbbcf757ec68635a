using CI.DataModel;

namespace CI.Geometry3D.GeometryModel
{
  /// <summary>
  /// A node of the geometry, at a point.
  /// </summary>
  public class Node : ModelItem
  {
    public IPoint3D BasePoint { get; set; }
  }
}
