namespace CI.StructModel.Libraries.Material
{
  /// <summary>
  /// What a material is used for in a cross-section component.
  /// </summary>
  public enum MaterialAttribute
  {
  }
}
