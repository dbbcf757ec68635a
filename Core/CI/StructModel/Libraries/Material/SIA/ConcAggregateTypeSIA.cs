namespace CI.StructModel.Libraries.Material.SIA
{
  /// <summary>
  /// The aggregate of a concrete by SIA 262.
  /// </summary>
  public enum ConcAggregateTypeSIA
  {
    Quartzite,
    CrushedLimestone,
    Micaceous,
  }
}
