using System;

namespace AnalysisModel
{
  /// <summary>
  /// A bolt or anchor spring with bending (PBUSH21).
  /// </summary>
  [Serializable]
  public class PBush21 : PBush20, IPBush21
  {
    public double KB { get; set; }

    public double KBN { get; set; }

    public double KTOR { get; set; }

    public double MLB { get; set; }

    public double Ulb { get; set; }

    public double Ulc { get; set; }
  }
}
