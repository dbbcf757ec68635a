using System;

namespace AnalysisModel
{
  /// <summary>
  /// A spring (CELAS) of a node's component to the ground (IdNode2 0) or to the same component of another node.
  /// </summary>
  [Serializable]
  public class Spring : AnalysisElemBase, ISpring
  {
    public int ID { get; set; }

    public int IdNode1 { get; set; }

    public int IdNode2 { get; set; }

    public int Component { get; set; }

    public double Stiffness { get; set; }
  }
}
