namespace CI.StructModel.Libraries.Material.ECEN
{
  /// <summary>
  /// The cement class of a concrete by EN 1992-1-1.
  /// </summary>
  public enum ConcCementClass
  {
    S,
    N,
    R,
  }
}
