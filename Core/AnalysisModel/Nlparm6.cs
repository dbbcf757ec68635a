using System;

namespace AnalysisModel
{
  /// <summary>
  /// The nonlinear solution's parameters (NLPARM).
  /// </summary>
  [Serializable]
  public class Nlparm6 : AnalysisElemBase, INlparm6
  {
    public int ID { get; set; } = 1;

    public int NumIn { get; set; } = 10;

    public double Fmax { get; set; } = 1.0;

    public int Miter { get; set; } = 25;

    public int Mdiv { get; set; } = 3;

    public bool Ucrit { get; set; }

    /// <summary>The card's EXCONALL switch, which the joint's capacity analyses set.</summary>
    public bool ExconAll { get; set; }
  }
}
