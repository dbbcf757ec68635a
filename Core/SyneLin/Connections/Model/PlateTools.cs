using System;
using System.Collections.Generic;
using System.Linq;
using CI.Geometry2D;
using CI.Geometry3D;
using CI.StructModel.Libraries.Material;

namespace SyneLin.Connections.Model
{
  /// <summary>
  /// A plate's material, its edges by index and its region in its own plane.
  /// </summary>
  public static class PlateTools
  {
    /// <summary>The material of the given name among the connection's parts; the parent plate's when no name is given.</summary>
    public static IMaterial CreatePlateMaterial(IScriptExecutionContext context, string materialName, IPlate parentPlate)
    {
      if (string.IsNullOrEmpty(materialName))
      {
        return parentPlate?.Material;
      }
      var model = context?.Model;
      var material = model?.Plates.Values.Select(p => p.Material).Concat(model.Beams.Values.Select(b => b.Material)).FirstOrDefault(m => m != null && m.Name == materialName);
      return material ?? throw new ArgumentException(string.Format("The material {0} is not a material of the connection.", materialName));
    }

    /// <summary>The plate's outline edges with their indices.</summary>
    public static IEnumerable<(int, ISegment3D)> GetIndexedEdges(IPlate plate) => plate.Region.Outline.Segments.Select((s, i) => (i, s)).ToList();

    /// <summary>The plate's region in its own plane.</summary>
    public static IRegion2D GetRegion2D(IPlate plate) => plate.Region.ConvertToRegion2D(plate.LCS);
  }
}
