namespace CI.StructModel.Libraries.Material.AUS
{
  /// <summary>
  /// A steel by AS/NZS: with its overstrength factor on fy.
  /// </summary>
  public interface IMatSteelAUS : IMatSteel
  {
    double PhiOMFy { get; }
  }
}
