using CI.Geometry3D;
using SyneLin.Connections.Topology;

namespace SyneLin.Connections.Model
{
  /// <summary>
  /// A member's position along its whole member and its axis.
  /// </summary>
  public class ConnectedBeamPositionData : IConnectedBeamPosition
  {
    public ConnectedBeamPositionData(double x0, StraightLine beamAxis)
    {
      X0 = x0;
      BeamAxis = beamAxis;
    }

    public double X0 { get; }

    public StraightLine BeamAxis { get; }
  }
}
