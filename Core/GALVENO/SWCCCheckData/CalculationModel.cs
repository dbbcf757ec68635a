namespace GALVENO.SWCCCheckData
{
  /// <summary>
  /// How a member's fire resistance is computed.
  /// </summary>
  public enum CalculationModel
  {
    Simple
  }
}
