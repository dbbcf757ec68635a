namespace CI.StructModel.Libraries.Material.AUS
{
  /// <summary>
  /// The product form of a prestressing steel by AS 3600.
  /// </summary>
  public enum PrestressingReinforcementTypeAUS
  {
    PlainRoundWire,
    Strand,
    CompactedStrand,
    RibbedBar,
  }
}
