using CI.Geometry3D;

namespace SyneLin.Connections.Model
{
  /// <summary>
  /// A wall plate's planes: its mid-plane and its outer face.
  /// </summary>
  public class PlateFlange
  {
    public PlateFlange(Plane3D midPlane, Plane3D outerPlane)
    {
      MidPlane = midPlane;
      OuterPlane = outerPlane;
    }

    public Plane3D MidPlane { get; }

    public Plane3D OuterPlane { get; }
  }
}
