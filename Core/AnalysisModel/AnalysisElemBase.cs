using System;

namespace AnalysisModel
{
  /// <summary>
  /// Base of the items of the analysis model; each item writes itself as a solver card in ToString.
  /// </summary>
  [Serializable]
  public abstract class AnalysisElemBase
  {
  }
}
