namespace CI.StructModel.Libraries.Material.American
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
