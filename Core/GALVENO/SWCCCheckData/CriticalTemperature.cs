namespace GALVENO.SWCCCheckData
{
  /// <summary>
  /// How the critical temperature of a member in fire is found.
  /// </summary>
  public enum CriticalTemperature
  {
    TempDep
  }
}
