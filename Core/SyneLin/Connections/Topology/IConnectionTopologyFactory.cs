using System.Collections.Generic;
using SyneLin.Connections.Model;

namespace SyneLin.Connections.Topology
{
  /// <summary>
  /// Makes connections' topologies from their members.
  /// </summary>
  public interface IConnectionTopologyFactory
  {
    IConnectionTopology CreateTopology(IEnumerable<IConnectedBeam> members);
  }
}
