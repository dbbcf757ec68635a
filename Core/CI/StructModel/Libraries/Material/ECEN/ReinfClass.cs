namespace CI.StructModel.Libraries.Material.ECEN
{
  /// <summary>
  /// The ductility class of a reinforcement by EN 1992-1-1.
  /// </summary>
  public enum ReinfClass
  {
    A,
    B,
    C,
  }
}
