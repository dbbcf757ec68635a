namespace CI.StructModel.Libraries.Material.American
{
  /// <summary>
  /// Where a prestressing steel's relaxation comes from.
  /// </summary>
  public enum RelaxationTableTypeACI
  {
    Formula,
    Table,
    User,
  }
}
