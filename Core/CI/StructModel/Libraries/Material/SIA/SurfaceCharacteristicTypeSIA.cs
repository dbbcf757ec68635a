namespace CI.StructModel.Libraries.Material.SIA
{
  /// <summary>
  /// The surface of a prestressing steel by SIA 262.
  /// </summary>
  public enum SurfaceCharacteristicTypeSIA
  {
    Plain,
    Indented,
    Ribbed,
  }
}
