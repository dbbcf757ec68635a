namespace CI.StructModel.Libraries.Material.ECEN
{
  /// <summary>
  /// The product form of a prestressing steel by EN 10138.
  /// </summary>
  public enum PrestressSteelType
  {
    PlainRoundWire,
    IndentedWire,
    Strand,
    PlainRoundBar,
    RibbedBar,
    CompactedStrand,
  }
}
