using CI.Geometry3D;

namespace SyneLin.Connections.Model
{
  /// <summary>
  /// The plate of a member's unrolled wall piece with its mid-plane and its outer face (the one
  /// away from the member's axis).
  /// </summary>
  public class UncoiledFlange : Plate
  {
    public Plane3D MidPlane => Plane;

    public Plane3D OuterPlane { get; set; }
  }
}
