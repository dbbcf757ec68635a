namespace CI.StructModel.Libraries.Material.ECEN
{
  /// <summary>
  /// The product form of a reinforcement.
  /// </summary>
  public enum ReinfType
  {
    BaseOnRebar,
    DecoiledRods,
    WireFabrics,
    LatticeGirders,
  }
}
