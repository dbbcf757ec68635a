namespace CI.StructModel.Libraries.Material.CHN
{
  /// <summary>
  /// A steel by GB 50017: with its design strength by plate thickness from the code's table.
  /// </summary>
  public interface IMatSteelCHN : IMatSteel
  {
    double GetDesignYieldStrengthFromTable(double thickness);
  }
}
