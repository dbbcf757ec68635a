using System.Collections.Generic;

namespace AnalysisModel
{
  /// <summary>
  /// An interpolation element (RBE3): the reference node moves as the weighted mean of the grid nodes.
  /// </summary>
  public interface IRbe3 : IAnalysisElemBase
  {
    int GridNode { get; set; }

    List<int> GridNodes { get; }

    string ComponentNumbers { get; set; }

    bool ShearContact { get; set; }

    void AddWeight(int node, double weight);
  }
}
