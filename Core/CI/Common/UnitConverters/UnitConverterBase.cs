using System;
using System.Globalization;
using System.Windows.Data;
using SyneLin.WsBase.Converters;

namespace CI.Common.UnitConverters
{
    /// <summary>
    /// Shows a value kept in SI units in its display unit: the value is divided by Factor and
    /// written with Decimals places. The parameter "htmlSign" (or "sign") asks for the unit
    /// label alone, a digit for that many places, "CustomFormat F" for a format string; anything
    /// else ("default", null) keeps the default places ("signOnly", as the connection report asks, is the label too). ConvertBack reads a typed value back to SI.
    /// </summary>
    public abstract class UnitConverterBase : StraightConverter
    {
        protected UnitConverterBase(string sign, double factor, int decimals)
        {
            Sign = sign;
            Factor = factor;
            Decimals = decimals;
        }

        public string Sign { get; }

        public double Factor { get; }

        public int Decimals { get; }

        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var text = parameter as string;
            if (text == "htmlSign" || text == "sign" || text == "signOnly")
                return Sign;
            if (value == null)
                return string.Empty;
            double number;
            try
            {
                number = System.Convert.ToDouble(value, CultureInfo.InvariantCulture);
            }
            catch (Exception)
            {
                return value.ToString();
            }

            string format = "F" + Decimals;
            if (text != null && text.StartsWith("CustomFormat ", StringComparison.Ordinal))
                format = text.Substring("CustomFormat ".Length);
            else if (int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out int places) && places >= 0)
                format = "F" + places;
            return (number / Factor).ToString(format, culture ?? CultureInfo.CurrentCulture);
        }

        public override object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var text = (value as string)?.Replace(Sign, string.Empty).Trim();
            if (text == null)
                return value == null ? 0.0 : System.Convert.ToDouble(value, culture) * Factor;
            return double.TryParse(text, NumberStyles.Float, culture ?? CultureInfo.CurrentCulture, out double number)
                ? number * Factor
                : Binding.DoNothing;
        }
    }
}
