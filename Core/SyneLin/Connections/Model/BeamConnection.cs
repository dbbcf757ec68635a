using System.Collections.Generic;
using System.Linq;

namespace SyneLin.Connections.Model
{
  /// <summary>
  /// The connection a member is in, as the member reads it: the connection's plates.
  /// </summary>
  public class BeamConnection
  {
    public BeamConnection(IEnumerable<IPlate> plates)
    {
      Plates = new Plates(plates);
    }

    public Plates Plates { get; }
  }
}
