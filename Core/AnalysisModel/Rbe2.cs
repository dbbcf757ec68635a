using System;
using System.Collections.Generic;

namespace AnalysisModel
{
  /// <summary>
  /// A rigid element (RBE2): the grid nodes follow the independent node in the given components ("123456").
  /// </summary>
  [Serializable]
  public class Rbe2 : AnalysisElemBase, IAnalysisElemBase
  {
    public int ID { get; set; }

    public int GridNode { get; set; }

    public List<int> GridNodes { get; set; } = new List<int>();

    public string ComponentNumbers { get; set; } = "123456";

    public bool ShearContact { get; set; }

    public IDictionary<int, double> Weights { get; } = new Dictionary<int, double>();

    /// <summary>Adds a grid node with its weight.</summary>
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
