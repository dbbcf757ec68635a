using CI.Geometry3D;

namespace SyneLin.Connections.Model
{
  /// <summary>
  /// A face of a member's circumscribed box: its plane (in the member's system) and the member's
  /// plates lying on it.
  /// </summary>
  public interface IVirtualSurface
  {
    Plane3D Plane { get; }

    IPlate[] GetPlates();

    /// <summary>The first plate on the face, none when it has none.</summary>
    IPlate Plate { get; }
  }
}
