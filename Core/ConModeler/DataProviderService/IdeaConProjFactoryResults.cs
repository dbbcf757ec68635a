using System.Collections.Generic;
using System.Linq;
using ConModeler.ConnectionPlugIn;
using ConModeler.Data;
using GALVENO.Services.Common;
using SyneLin.BimToConnections.Service;
using SyneLin.Connections.Model;
using SyneLin.Connections.Topology;

namespace ConModeler.DataProviderService
{
  /// <summary>
  /// Fills a connection project with what the structural model's analysis gives its connections.
  /// </summary>
  public class IdeaConProjFactoryResults
  {
    /// <summary>
    /// The connections' beams take the order of the topology (bearing member first), those it does
    /// not hold after. The structural model built by the import holds no analysis results, so no
    /// load effect is filled.
    /// </summary>
    public void FillDataContract(ConDataContract dataContract, IServiceInputParam serviceInputParam, IConnectionModel connectionModel, IConnectionTopology connectionTopology, ConnectionDescriptor connectionDescriptor)
    {
      if (connectionTopology == null)
      {
        return;
      }

      foreach (var connection in dataContract.Connections.Values)
      {
        var ordered = new Dictionary<int, BeamData>();
        foreach (var member in connectionTopology.GetMembers(true).OrderBy(m => m.Order))
        {
          if (connection.Beams.TryGetValue(member.BeamId, out BeamData beam))
          {
            ordered.Add(member.BeamId, beam);
          }
        }

        foreach (var beam in connection.Beams.Where(b => !ordered.ContainsKey(b.Key)))
        {
          ordered.Add(beam.Key, beam.Value);
        }

        connection.Beams = ordered;
      }
    }
  }
}
