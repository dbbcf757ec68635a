using System.Collections.Generic;

namespace SyneLin.Connections.Model
{
  /// <summary>
  /// A connection: its members and plates by id.
  /// </summary>
  public interface IConnectionModel
  {
    IDictionary<int, IConnectedBeam> Beams { get; }

    IDictionary<int, IPlate> Plates { get; }
  }
}
