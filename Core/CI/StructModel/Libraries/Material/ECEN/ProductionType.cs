namespace CI.StructModel.Libraries.Material.ECEN
{
  /// <summary>
  /// How a prestressing steel is made.
  /// </summary>
  public enum ProductionType
  {
    Hot,
    Patented,
    ColdDrawn,
    StressRelieved,
    LowRelaxation,
  }
}
