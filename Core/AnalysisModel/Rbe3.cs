using System;
using System.Collections.Generic;

namespace AnalysisModel
{
  /// <summary>
  /// An interpolation element (RBE3): the reference node moves as the weighted mean of the grid nodes.
  /// </summary>
  [Serializable]
  public class Rbe3 : AnalysisElemBase, IRbe3
  {
    public int ID { get; set; }

    public int GridNode { get; set; }

    public List<int> GridNodes { get; } = new List<int>();

    public IDictionary<int, double> Weights { get; } = new Dictionary<int, double>();

    public string ComponentNumbers { get; set; } = "123";

    public bool ShearContact { get; set; }

    /// <summary>The shear contact leaves the element's local x free.</summary>
    public bool ShearContactXfree { get; set; }

    public void AddWeight(int node, double weight)
    {
      if (!GridNodes.Contains(node))
      {
        GridNodes.Add(node);
      }
      Weights[node] = weight;
    }
  }
}
