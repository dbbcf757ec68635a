using System;
using System.Collections.Generic;

namespace AnalysisModel
{
  /// <summary>
  /// An interpolation element whose grid nodes each have their own weight and components.
  /// </summary>
  [Serializable]
  public class Rbe3Advanced : AnalysisElemBase, IRbe3Advanced
  {
    public int ID { get; set; }

    public int GridNode { get; set; }

    public string ComponentNumbers { get; set; } = "123456";

    public IList<(int Node, double Weight, string ComponentNumbers)> GridNodes { get; } = new List<(int, double, string)>();

    public void AddGridNode(int node, double weight, string componentNumbers)
    {
      GridNodes.Add((node, weight, componentNumbers));
    }
  }
}
