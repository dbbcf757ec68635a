namespace CI.Units
{
  /// <summary>
  /// How a quantity's number is written: with the decimals set, or as its size asks.
  /// </summary>
  public enum UnitFormat
  {
    Decimal,
    Automatic
  }
}
