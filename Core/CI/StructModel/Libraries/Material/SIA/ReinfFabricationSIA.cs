namespace CI.StructModel.Libraries.Material.SIA
{
  /// <summary>
  /// How a reinforcement is made.
  /// </summary>
  public enum ReinfFabricationSIA
  {
    HotRolled,
    ColdWorked,
  }
}
