namespace CI.StructModel.Libraries.Material.AUS
{
  /// <summary>
  /// Where a prestressing steel's relaxation comes from.
  /// </summary>
  public enum RelaxationTableTypeAUS
  {
    Formula,
    Table,
    User,
  }
}
