namespace CI.StructModel.Libraries.Material.SIA
{
  /// <summary>
  /// Where a prestressing steel's relaxation comes from.
  /// </summary>
  public enum RelaxationTableSIAType
  {
    Formula,
    Table,
    User,
  }
}
