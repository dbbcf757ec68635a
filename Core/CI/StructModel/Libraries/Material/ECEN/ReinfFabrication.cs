namespace CI.StructModel.Libraries.Material.ECEN
{
  /// <summary>
  /// How a reinforcement is made.
  /// </summary>
  public enum ReinfFabrication
  {
    HotRolled,
    ColdWorked,
  }
}
