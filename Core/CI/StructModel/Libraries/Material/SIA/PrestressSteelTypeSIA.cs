namespace CI.StructModel.Libraries.Material.SIA
{
  /// <summary>
  /// The product form of a prestressing steel by SIA 262.
  /// </summary>
  public enum PrestressSteelTypeSIA
  {
    Wire,
    Strand,
    Bar,
  }
}
