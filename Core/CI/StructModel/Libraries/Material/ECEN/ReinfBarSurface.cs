namespace CI.StructModel.Libraries.Material.ECEN
{
  /// <summary>
  /// The surface of a reinforcing bar.
  /// </summary>
  public enum ReinfBarSurface
  {
    Plain,
    Ribbed,
  }
}
