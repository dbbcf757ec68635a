using System;

namespace AnalysisModel
{
  /// <summary>
  /// An edge of a beam's boundary condition: its two nodes, the shell property on it and the end rotations.
  /// </summary>
  [Serializable]
  public class Edge
  {
    public int GE1 { get; set; }

    public int GE2 { get; set; }

    public int PD { get; set; }

    public double RC1 { get; set; }

    public double RC2 { get; set; }
  }
}
