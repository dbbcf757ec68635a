using System.Collections.Generic;
using SyneLin.Connections.Model;

namespace SyneLin.Connections.Topology
{
  /// <summary>
  /// Makes connections' topologies from their members.
  /// </summary>
  public class ConnectionTopologyFactory : IConnectionTopologyFactory
  {
    public IConnectionTopology Create(IEnumerable<IConnectedBeam> members) => new ConnectionTopology(members);

    public IConnectionTopology CreateTopology(IEnumerable<IConnectedBeam> members) => new ConnectionTopology(members);

    public IConnectionTopology GetTopology(ConModelToTopologyData data) => new ConnectionTopology(data.Members);
  }
}
