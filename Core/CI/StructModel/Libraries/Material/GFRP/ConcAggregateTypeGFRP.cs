namespace CI.StructModel.Libraries.Material.GFRP
{
  /// <summary>
  /// The aggregate of a concrete reinforced with GFRP.
  /// </summary>
  public enum ConcAggregateTypeGFRP
  {
    Quartzite,
    Limestone,
    Sandstone,
    Basalt,
  }
}
