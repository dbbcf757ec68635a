namespace CI.StructModel.Libraries.Material.ECEN
{
  /// <summary>
  /// The relaxation class of a prestressing steel by EN 1992-1-1.
  /// </summary>
  public enum RelaxationClassType
  {
    Class1,
    Class2,
    Class3,
  }
}
