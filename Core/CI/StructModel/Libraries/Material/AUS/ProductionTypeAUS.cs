namespace CI.StructModel.Libraries.Material.AUS
{
  /// <summary>
  /// How a prestressing steel is made.
  /// </summary>
  public enum ProductionTypeAUS
  {
    Hot,
    ColdDrawn,
    StressRelieved,
    LowRelaxation,
  }
}
