namespace AnalysisModel
{
  /// <summary>
  /// Prestressing of a rod, written as its integer value on the CROD card.
  /// </summary>
  public enum PrestressingType
  {
    NoPrestressing = 0,
  }
}
