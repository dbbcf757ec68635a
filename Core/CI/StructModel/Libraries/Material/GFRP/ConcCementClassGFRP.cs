namespace CI.StructModel.Libraries.Material.GFRP
{
  /// <summary>
  /// The cement class of a concrete reinforced with GFRP.
  /// </summary>
  public enum ConcCementClassGFRP
  {
    S,
    N,
    R,
  }
}
