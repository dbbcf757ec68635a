using System;

namespace AnalysisModel
{
  /// <summary>
  /// A linear spring property (PBUSH): stiffnesses in the six components.
  /// </summary>
  [Serializable]
  public class PBush : AnalysisElemBase, IPBush
  {
    public int ID { get; set; }

    public double[] K { get; } = new double[6];
  }
}
