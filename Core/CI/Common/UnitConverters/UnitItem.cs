namespace CI.Common.UnitConverters
{
  /// <summary>
  /// A unit of a quantity: its sign and how many SI units one of it is.
  /// </summary>
  public class UnitItem
  {
    public UnitItem(string sign, double factor)
    {
      Sign = sign;
      Factor = factor;
    }

    public string Sign { get; }

    public double Factor { get; }

    /// <summary>
    /// A value in this unit, in SI units.
    /// </summary>
    /// <summary>The value (in the base unit) in this unit.</summary>
    public double Convert(double value)
    {
      return value / Factor;
    }

    public double ConvertBack(double value)
    {
      return value * Factor;
    }
  }
}
