namespace CI.StructModel.Libraries.Material.SIA
{
  /// <summary>
  /// The cement class of a concrete by SIA 262.
  /// </summary>
  public enum ConcCementClassSIA
  {
    S,
    N,
    R,
    CEM42_5,
  }
}
