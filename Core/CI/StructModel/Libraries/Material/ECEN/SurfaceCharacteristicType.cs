namespace CI.StructModel.Libraries.Material.ECEN
{
  /// <summary>
  /// The surface of a prestressing steel.
  /// </summary>
  public enum SurfaceCharacteristicType
  {
    Plain,
    Indented,
    Ribbed,
  }
}
