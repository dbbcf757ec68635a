namespace CI.StructModel.Libraries.Material.American
{
  /// <summary>
  /// The product form of a prestressing steel by ACI 318.
  /// </summary>
  public enum PrestressSteelTypeACI
  {
    Wire,
    Strand,
    Bar,
  }
}
