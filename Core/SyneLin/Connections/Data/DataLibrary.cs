using System;
using System.Globalization;

namespace SyneLin.Connections.Data
{
  /// <summary>
  /// The texts in which an operation's data holds its designed values.
  /// </summary>
  public static class DataLibrary
  {
    /// <summary>
    /// The value rounded up to the step (as it is when the step is none), as text with the unit.
    /// </summary>
    public static string FormatValue(double value, double step, string unit)
    {
      double rounded = step > 0 ? Math.Round(Math.Ceiling(Math.Round(value / step, 9)) * step, 9) : value;
      return rounded.ToString(CultureInfo.InvariantCulture) + unit;
    }
  }
}
