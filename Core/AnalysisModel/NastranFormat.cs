using System.Globalization;
using System.Linq;

namespace AnalysisModel
{
  /// <summary>
  /// Writes real numbers for the fixed fields of the solver's cards: 8 columns in short format,
  /// 16 in long format. A real always holds a decimal point, so that the solver does not read it
  /// as an integer, and it keeps as many significant digits as the field has room for.
  /// </summary>
  public static class NastranFormat
  {
    private const int ShortField = 8;
    private const int LongField = 16;

    /// <summary>
    /// The value in an 8-column field, for example 0 as "0.", 2.5 as "2.5", 1e-9 as "1.E-9".
    /// </summary>
    public static string DoubleToStringFormated(double value)
    {
      return FitField(value, ShortField, false);
    }

    /// <summary>
    /// The value in an 8-column field, where an exponent is written with its sign alone and no
    /// "E" (for example "1.23457+7"), which leaves room for one more digit.
    /// </summary>
    public static string DoubleToStringFormatedPlus(double value)
    {
      return FitField(value, ShortField, true);
    }

    /// <summary>
    /// The value in a 16-column field of the long format.
    /// </summary>
    public static string DoubleToAnExtendFormatedString(double value)
    {
      return FitField(value, LongField, false);
    }

    public static string DoubleToString(double value)
    {
      return DoubleToStringFormated(value);
    }

    /// <summary>
    /// A value that was never set gives an empty field, so that the solver takes its default.
    /// </summary>
    public static string DoubleToString(double value, bool isSet)
    {
      return isSet ? DoubleToString(value) : string.Empty;
    }

    /// <summary>
    /// Fixed-point text where it keeps at least as many significant digits as exponent text, else
    /// exponent text.
    /// </summary>
    private static string FitField(double value, int width, bool signOnlyExponent)
    {
      if (value == 0.0)
      {
        return "0.";
      }

      string exponent = ExponentText(value, width, signOnlyExponent);
      string fixedPoint = FixedPointText(value, width);
      if (fixedPoint == null || SignificantDigits(exponent) > SignificantDigits(fixedPoint))
      {
        return exponent;
      }

      return fixedPoint;
    }

    /// <summary>
    /// The most decimals that fit in the field, or null when even the integer part does not fit.
    /// </summary>
    private static string FixedPointText(double value, int width)
    {
      for (int decimals = width - 2; decimals >= 0; decimals--)
      {
        string str = value.ToString("0." + new string('#', decimals), CultureInfo.InvariantCulture);
        if (!str.Contains('.'))
        {
          str += ".";
        }

        if (str.Length <= width)
        {
          return str;
        }
      }

      return null;
    }

    private static string ExponentText(double value, int width, bool signOnlyExponent)
    {
      string str = string.Empty;
      for (int decimals = width - 2; decimals >= 0; decimals--)
      {
        str = value.ToString("0." + new string('#', decimals) + "E+0", CultureInfo.InvariantCulture);
        int e = str.IndexOf('E');
        string mantissa = str.Substring(0, e);
        if (!mantissa.Contains('.'))
        {
          mantissa += ".";
        }

        str = mantissa + (signOnlyExponent ? str.Substring(e + 1) : str.Substring(e));
        if (str.Length <= width)
        {
          break;
        }
      }

      return str;
    }

    /// <summary>
    /// Digits of the mantissa, leading zeros left out.
    /// </summary>
    private static int SignificantDigits(string str)
    {
      int end = str.IndexOfAny(new[] { 'E', '+', '-' }, 1);
      string mantissa = end < 0 ? str : str.Substring(0, end);
      return mantissa.Where(char.IsDigit).SkipWhile(c => c == '0').Count();
    }
  }
}
