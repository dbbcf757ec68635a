namespace AnalysisModel
{
  /// <summary>
  /// Kind of a 1D element: a beam is written as a CBAR card, a rod as a CROD card.
  /// </summary>
  public enum FemElement1DType
  {
    Beam,
    Rod,
    Beam2Node,
  }
}
