using CI.Geometry3D;

namespace SyneLin.Connections.Model
{
  /// <summary>
  /// A work plane of a connection.
  /// </summary>
  public interface IWorkPlane : IConnectionPart
  {
    Plane3D GetPlane();
  }
}
