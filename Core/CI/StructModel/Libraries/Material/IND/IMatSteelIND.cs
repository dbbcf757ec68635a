namespace CI.StructModel.Libraries.Material.IND
{
  /// <summary>
  /// A steel by IS 800: with its overstrength factor on fy.
  /// </summary>
  public interface IMatSteelIND : IMatSteel
  {
    double GammaOVfy { get; }
  }
}
