namespace CI.StructModel.Libraries.Material.American
{
  /// <summary>
  /// The surface of a prestressing steel by ACI 318.
  /// </summary>
  public enum SurfaceCharacteristicTypeACI
  {
    Plain,
    Indented,
    Ribbed,
  }
}
