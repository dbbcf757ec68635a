using System.Collections.Generic;

namespace SyneLin.Connections.Model
{
  /// <summary>
  /// A connection as its operations build it: its members and plates by id.
  /// </summary>
  public class ConnectionModel : IConnectionModel
  {
    public IDictionary<int, IConnectedBeam> Beams { get; } = new Dictionary<int, IConnectedBeam>();

    public IDictionary<int, IPlate> Plates { get; } = new Dictionary<int, IPlate>();
  }
}
