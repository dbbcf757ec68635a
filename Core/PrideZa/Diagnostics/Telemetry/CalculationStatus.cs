namespace PrideZa.Diagnostics
{
  /// <summary>How an item's calculation ended: all its checks passed, or one failed.</summary>
  public enum CalculationStatus
  {
    Success,
    Error
  }
}
