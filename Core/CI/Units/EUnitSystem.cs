namespace CI.Units
{
  /// <summary>
  /// The unit system a library table's values are given in.
  /// </summary>
  public enum EUnitSystem
  {
    SI = 0,
    Metric = SI,
    METRIC = SI,
    EUS = 1,
    IMPERIAL = EUS,
    NonSI = EUS,
    EUS_SI = SI,
    EUS_ImperialUS = EUS,
  }
}
