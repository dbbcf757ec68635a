using System;
using System.Collections.Generic;

namespace AnalysisModel
{
  /// <summary>
  /// A load case of the analysis model: its forces and moments at nodes.
  /// </summary>
  [Serializable]
  public class SolverLoadCase
  {
    public int ID { get; set; }

    public IList<ForceInNode> ForcesInNode { get; } = new List<ForceInNode>();

    public IList<MomentInNode> MomentsInNode { get; } = new List<MomentInNode>();
  }
}
