using System;

namespace AnalysisModel
{
  /// <summary>
  /// A gap property (PGAP).
  /// </summary>
  [Serializable]
  public class PGap : AnalysisElemBase, IPGap
  {
    public int ID { get; set; }

    public double KC { get; set; }

    public double RO { get; set; }
  }
}
