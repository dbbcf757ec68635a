namespace CI.StructModel.Libraries.Material.AUS
{
  /// <summary>
  /// The ductility class of a reinforcement by AS/NZS 4671.
  /// </summary>
  public enum DuctilityClassTypeAUS
  {
    N,
    L,
  }
}
