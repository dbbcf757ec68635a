using CI.Geometry3D;

namespace CI.GraphicModel.Strategy.FaceStrategy
{
  /// <summary>
  /// A value of a diagram along a member: where (relative to its length) and in which direction.
  /// </summary>
  public class DiagramNode
  {
    public double RelDx { get; set; }

    public Vector3D Direction { get; set; }

    public double Value { get; set; }
  }
}
