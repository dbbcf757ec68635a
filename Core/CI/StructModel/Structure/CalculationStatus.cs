namespace CI.StructModel.Structure
{
  /// <summary>
  /// How far a connection point's design and check went: the colour its cube is drawn in.
  /// </summary>
  public enum CalculationStatus
  {
    NotDesigned,
    Designed,
    PassedCalculation,
    FailedCalculation,
    Skipped
  }
}
