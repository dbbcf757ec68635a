namespace SyneLin.MprlModel.Material.CHN
{
  /// <summary>
  /// How a weld is loaded by the GB code.
  /// </summary>
  public enum WeldLoadTypeCHN
  {
    Static = 0,
    Dynamic = 1,
  }
}
