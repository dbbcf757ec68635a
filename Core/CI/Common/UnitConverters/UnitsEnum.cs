namespace CI.Common.UnitConverters
{
  /// <summary>
  /// The quantities whose units the user picks.
  /// </summary>
  public enum UnitsEnum
  {
    Temperature
  }
}
