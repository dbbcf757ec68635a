namespace CI.StructModel.Libraries.Material.ECEN
{
  /// <summary>
  /// Where a prestressing steel's relaxation comes from.
  /// </summary>
  public enum RelaxationTableECENType
  {
    Formula,
    Table,
    User,
  }
}
