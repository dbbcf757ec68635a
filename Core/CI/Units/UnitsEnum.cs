namespace CI.Units
{
  /// <summary>
  /// The quantities whose units the user picks.
  /// </summary>
  public enum UnitsEnum
  {
    Temperature
  }
}
