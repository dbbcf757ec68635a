namespace SyneLin.ConnectionCalculator
{
  /// <summary>
  /// Unit conversions of the code checks.
  /// </summary>
  public static class ConvertUnits
  {
    /// <summary>MPa to N/m2 (Pa).</summary>
    public static double MpaToNm2(double value) => value * 1e6;
  }
}
