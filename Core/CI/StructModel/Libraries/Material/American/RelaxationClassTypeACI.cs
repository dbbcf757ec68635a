namespace CI.StructModel.Libraries.Material.American
{
  /// <summary>
  /// The relaxation class of a prestressing steel by ACI 318.
  /// </summary>
  public enum RelaxationClassTypeACI
  {
    Class1,
    Class2,
    Class3,
  }
}
