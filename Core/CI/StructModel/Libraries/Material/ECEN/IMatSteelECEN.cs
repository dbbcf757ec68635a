namespace CI.StructModel.Libraries.Material.ECEN
{
  /// <summary>
  /// A steel by EN 10025: with its overstrength factor on fy (EN 1998-1 gamma_ov).
  /// </summary>
  public interface IMatSteelECEN : IMatSteel
  {
    double GammaOVfy { get; }
  }
}
