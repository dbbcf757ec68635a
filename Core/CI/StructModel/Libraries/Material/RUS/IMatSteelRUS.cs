namespace CI.StructModel.Libraries.Material.RUS
{
  /// <summary>
  /// A steel by SP 16.13330: with its overstrength factor on fy and its material factor gamma_m.
  /// </summary>
  public interface IMatSteelRUS : IMatSteel
  {
    double GammaOVfy { get; }

    double GammaM { get; }
  }
}
