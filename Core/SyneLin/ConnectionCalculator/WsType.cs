namespace SyneLin.ConnectionCalculator
{
  /// <summary>
  /// How the analysis evaluates the welds' stresses.
  /// </summary>
  public enum WsType
  {
    /// <summary>Stresses under the loads applied in steps (load scale).</summary>
    StressesWithLoadingScale = 2
  }
}
