namespace CI.StructModel.Libraries.Material
{
  /// <summary>
  /// Material rules the analysis reads by a steel's yield strength.
  /// </summary>
  public static class MaterialExtensions
  {
    /// <summary>A steel of the yield strength is a high-strength steel (above S460), as IMatSteel.IsHighStrengthSteel.</summary>
    public static bool IsHighStrengthSteel(double fy) => fy > 460e6 + 1.0;
  }
}
