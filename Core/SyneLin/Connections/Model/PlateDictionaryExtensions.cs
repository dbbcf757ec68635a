using System.Collections.Generic;
using System.Linq;

namespace SyneLin.Connections.Model
{
  /// <summary>
  /// Plates added to a connection's plates.
  /// </summary>
  public static class PlateDictionaryExtensions
  {
    /// <summary>Adds the plate (as a plate of the member when one is given) under the next id and gives it back.</summary>
    public static IPlate Add(this IDictionary<int, IPlate> plates, IConnectedBeam member, IPlate plate)
    {
      int id = plates.Count == 0 ? 1 : plates.Keys.Max() + 1;
      plate.Id = id;
      plate.UniqueId = id;
      if (member != null)
      {
        plate.Owner = member;
        member.Plates[member.Plates.Count == 0 ? 1 : member.Plates.Keys.Max() + 1] = plate;
      }
      plates[id] = plate;
      return plate;
    }
  }
}
