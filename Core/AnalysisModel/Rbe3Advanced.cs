using System;
using System.Collections.Generic;

namespace AnalysisModel
{
  /// <summary>
  /// An interpolation element whose grid nodes each have their own weight and components.
  /// </summary>
  [Serializable]
  public class Rbe3Advanced : Rbe3, IRbe3Advanced
  {
    public Rbe3Advanced()
    {
      ComponentNumbers = "123456";
    }

    /// <summary>The components of each grid node.</summary>
    public IDictionary<int, string> GridNodeComponents { get; } = new Dictionary<int, string>();

    public void AddGridNode(int node, double weight, string componentNumbers)
    {
      AddWeight(node, weight);
      GridNodeComponents[node] = componentNumbers;
    }
  }
}
