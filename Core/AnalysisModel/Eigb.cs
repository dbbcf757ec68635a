using System;

namespace AnalysisModel
{
  /// <summary>
  /// A buckling analysis (EIGB): the number of modes and the list of elements it leaves out.
  /// </summary>
  [Serializable]
  public class Eigb : AnalysisElemBase, IAnalysisElemBase
  {
    public int ID { get; set; }

    public int Nep { get; set; }

    public int IEL { get; set; }
  }
}
