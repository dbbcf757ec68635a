namespace CI.StructModel.Libraries.Material.ECEN
{
  /// <summary>
  /// The aggregate of a concrete by EN 1992-1-1 (the default is quartzite).
  /// </summary>
  public enum ConcAggregateType
  {
    Default,
    Limestone,
    Sandstone,
    Basalt,
  }
}
