using System.Collections.Generic;
using System.Linq;
using SyneLin.Connections.Data;

namespace SyneLin.Connections.Model
{
  /// <summary>
  /// Parts of a connection picked by the operation that made them or by what they touch.
  /// </summary>
  public static class ConnectionModelSelectionMethods
  {
    /// <summary>The plates the operation made.</summary>
    public static IEnumerable<IConnectionPart> GetPlates(ConnectionData connectionData, IConnectionModel model, int operationId)
    {
      return model.Plates.Values.Where(p => p.OperationId == operationId || (p.Parameters is IConnectionPartData data && data.OperationId == operationId)).Cast<IConnectionPart>().ToList();
    }

    /// <summary>The ids of the parts welded or fastened to the plate.</summary>
    public static List<int> GetIConnectedParts(IPlate plate, IConnectionModel model)
    {
      var ids = new List<int>();
      foreach (var weld in model.Welds.Values.Where(w => w.Welded.Contains(plate)))
      {
        ids.AddRange(weld.Welded.OfType<IPlate>().Where(p => p != plate).Select(p => p.Id));
      }
      foreach (var grid in model.GetFastenerGrids(plate))
      {
        ids.AddRange(grid.Parts.Select(p => p.Plate).Where(p => p != plate).Select(p => p.Id));
      }
      return ids.Distinct().ToList();
    }
  }
}
