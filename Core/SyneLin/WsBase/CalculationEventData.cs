namespace SyneLin.WsBase
{
  /// <summary>
  /// The answer of the data provider to a calculation.
  /// </summary>
  public class CalculationEventData
  {
  }
}
