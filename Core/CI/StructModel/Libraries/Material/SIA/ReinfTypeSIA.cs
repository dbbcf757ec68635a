namespace CI.StructModel.Libraries.Material.SIA
{
  /// <summary>
  /// The product form of a reinforcement by SIA 262.
  /// </summary>
  public enum ReinfTypeSIA
  {
    BaseOnRebar,
    DecoiledRods,
    WireFabrics,
    LatticeGirders,
  }
}
