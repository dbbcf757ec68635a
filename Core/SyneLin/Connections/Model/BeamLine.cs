using CI.Geometry3D;

namespace SyneLin.Connections.Model
{
  /// <summary>
  /// A member's axis line with its section's directions: the line through the member's origin
  /// along its x axis, its y and z axes the normals.
  /// </summary>
  public class BeamLine : StraightLine
  {
    private readonly IMatrix44 lcs;

    public BeamLine(IMatrix44 lcs)
    {
      this.lcs = lcs;
      Point = lcs.Origin.ToPoint3D();
      Direction = lcs.AxisX.ToMediaVector3D();
    }

    public Vector3D GetDirection() => lcs.AxisX;

    public Vector3D GetNormalY() => lcs.AxisY;

    public Vector3D GetNormalZ() => lcs.AxisZ;
  }
}
