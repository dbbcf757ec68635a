namespace GALVENO.SWCCCheckData
{
  /// <summary>
  /// The curve of the gas temperature in fire.
  /// </summary>
  public enum TemperatureCurve
  {
    Standard
  }
}
