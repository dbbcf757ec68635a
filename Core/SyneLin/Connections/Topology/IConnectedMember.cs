using CI.Geometry3D;

namespace SyneLin.Connections.Topology
{
  /// <summary>
  /// The beam of the structure that a member of a connection's topology stands for.
  /// </summary>
  public interface IConnectedMember
  {
    /// <summary>
    /// The point of the structure where the connection is (null when the member names none).
    /// </summary>
    IPoint3D ConnectionPoint { get; }
  }
}
