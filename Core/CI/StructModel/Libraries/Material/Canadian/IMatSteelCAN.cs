namespace CI.StructModel.Libraries.Material.Canadian
{
  /// <summary>
  /// A steel by CSA S16: with its probable-to-nominal yield ratio Ry.
  /// </summary>
  public interface IMatSteelCAN : IMatSteel
  {
    double Ry { get; }
  }
}
