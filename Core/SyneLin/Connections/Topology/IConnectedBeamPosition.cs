using CI.Geometry3D;

namespace SyneLin.Connections.Topology
{
  /// <summary>
  /// Where a member's reference point lies along its whole member (X0: 0 at its start, 1 at its
  /// end) and its axis line.
  /// </summary>
  public interface IConnectedBeamPosition
  {
    double X0 { get; }

    StraightLine BeamAxis { get; }
  }
}
