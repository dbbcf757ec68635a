namespace SyneLin.ConnectionCalculator
{
  /// <summary>
  /// Resistances that several codes compute alike.
  /// </summary>
  public static class CalculatorGeneral
  {
    /// <summary>
    /// A bolt's tension resistance k2 fub As / gamma_M2 (EN 1993-1-8 Table 3.4), times the factor where
    /// one is given (NaN: none).
    /// </summary>
    public static double BoltTensionResistance(double k2, double fub, double tensionArea, double gammaM2, double factor)
    {
      double resistance = k2 * fub * tensionArea / gammaM2;
      return double.IsNaN(factor) ? resistance : resistance * factor;
    }
  }
}
