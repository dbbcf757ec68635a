using System.Collections.Generic;

namespace SyneLin.Connections.Topology
{
  /// <summary>
  /// A connection's topology: its members in order and how they stand (bearing, ended or
  /// continuous), with a checksum of that arrangement.
  /// </summary>
  public interface IConnectionTopology
  {
    /// <summary>The members in their topology's order; with all, the bearing one too.</summary>
    IEnumerable<ConnectionTopologyMember> GetMembers(bool all);

    /// <summary>A checksum of the members' arrangement (their count, bearing flags and positions), the same for connections of one typology.</summary>
    ulong GetPartialTypologyChecksum();

    /// <summary>The topology's code, which names its templates ("ConTopo_" and the code).</summary>
    ulong TopologyCode => GetPartialTypologyChecksum();

    ConnectionTopology ToConTopology();
  }
}
