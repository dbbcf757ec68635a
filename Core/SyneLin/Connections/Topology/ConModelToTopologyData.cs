using System.Collections.Generic;
using SyneLin.Connections.Model;

namespace SyneLin.Connections.Topology
{
  /// <summary>
  /// A connection model's members as its topology is made from them.
  /// </summary>
  public class ConModelToTopologyData
  {
    public ConModelToTopologyData(IConnectionModel model)
    {
      Members = model.GetTopologyModel();
    }

    public IEnumerable<IConnectedBeam> Members { get; }
  }
}
