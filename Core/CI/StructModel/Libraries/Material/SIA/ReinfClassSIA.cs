namespace CI.StructModel.Libraries.Material.SIA
{
  /// <summary>
  /// The ductility class of a reinforcement by SIA 262.
  /// </summary>
  public enum ReinfClassSIA
  {
    A,
    B,
    C,
  }
}
