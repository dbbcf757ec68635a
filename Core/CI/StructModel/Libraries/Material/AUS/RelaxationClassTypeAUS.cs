namespace CI.StructModel.Libraries.Material.AUS
{
  /// <summary>
  /// The relaxation class of a prestressing steel by AS 3600.
  /// </summary>
  public enum RelaxationClassTypeAUS
  {
    Class1,
    Class2,
    Class3,
  }
}
