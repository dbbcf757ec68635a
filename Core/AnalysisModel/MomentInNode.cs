using System;

namespace AnalysisModel
{
  /// <summary>
  /// A moment load at a node (MOMENT).
  /// </summary>
  [Serializable]
  public class MomentInNode
  {
    public int ID { get; set; }

    public int IdNode { get; set; }

    public double MomentX { get; set; }

    public double MomentY { get; set; }

    public double MomentZ { get; set; }
  }
}
