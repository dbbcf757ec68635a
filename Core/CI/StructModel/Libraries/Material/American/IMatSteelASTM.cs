namespace CI.StructModel.Libraries.Material.American
{
  /// <summary>
  /// A steel by ASTM: with its expected-to-specified yield ratio Ry.
  /// </summary>
  public interface IMatSteelASTM : IMatSteel
  {
    double Ry { get; }
  }
}
