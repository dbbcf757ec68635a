/*
 * Formats numbers for text output with unit conversion. Length and Angle wrap a value tagged with
 * its unit, and CssStringFormatter.Format accepts an interpolated string whose holes are filled by
 * CssStringInterpolatedStringHandler. The handler receives the formatter itself, appends literals
 * as they are, and sends tagged values through the formatter, which divides them by the length or
 * angle coefficient before formatting. Plain doubles and other values are appended without
 * conversion.
 */
using System;
using System.Runtime.CompilerServices;
using System.Text;

namespace PrideZa.CssData.Shapes
{
    public readonly ref struct CssStringFormat
    {
        public readonly double Value;
        public readonly UnitType Unit;

        public CssStringFormat(double value, UnitType unit)
        {
            Value = value;
            Unit = unit;
        }

        public enum UnitType
        {
            Length,
            Angle
        }
    }

    public static class UnitsStringFormats
    {
        public static CssStringFormat Length(double value)
        {
            return new CssStringFormat(value, CssStringFormat.UnitType.Length);
        }

        public static CssStringFormat Angle(double value)
        {
            return new CssStringFormat(value, CssStringFormat.UnitType.Angle);
        }
    }

    [InterpolatedStringHandler]
    public readonly ref struct CssStringInterpolatedStringHandler
    {
        private readonly StringBuilder _sb;
        private readonly CssStringFormatter _formatter;

        /// <summary>
        /// The "" argument on Format passes the calling formatter in here, so tagged values use
        /// that formatter's coefficients.
        /// </summary>
        public CssStringInterpolatedStringHandler(int literalLength, int formattedCount, CssStringFormatter formatter)
        {
            _sb = new StringBuilder();
            _formatter = formatter;
        }

        public void AppendLiteral(string str)
        {
            _sb.Append(str);
        }

        public void AppendFormatted(CssStringFormat value, string? format = null)
        {
            _sb.Append(_formatter.Format(value, format));
        }

        public void AppendFormatted(double value, string? format = null)
        {
            // Plain doubles are not scaled; only values wrapped by Length or Angle are converted.
            _sb.Append(value.ToString(format));
        }

        public void AppendFormatted<T>(T value)
        {
            _sb.Append(value);
        }

        internal string GetFormattedText() => _sb.ToString();
    }

    public sealed class CssStringFormatter
    {
        public readonly double _lengthCoeff;
        public readonly double _angleCoeff;

        public CssStringFormatter(double lengthCoeff, double angleCoeff)
        {
            _lengthCoeff = lengthCoeff;
            _angleCoeff = angleCoeff;
        }

        public string Format([InterpolatedStringHandlerArgument("")] ref CssStringInterpolatedStringHandler handler)
        {
            return handler.GetFormattedText();
        }

        public string Format(CssStringFormat value, string? format = null)
        {
            double coeff = GetCoeff(value.Unit);
            // The stored value is divided by the coefficient, so a length of 0.25 with a
            // coefficient of 0.001 prints as 250; formatting follows the current culture.
            return (value.Value / coeff).ToString(format);
        }

        /// <summary>
        /// Any UnitType value other than Length or Angle throws NotImplementedException.
        /// </summary>
        private double GetCoeff(CssStringFormat.UnitType unit) => unit switch
        {
            CssStringFormat.UnitType.Length => _lengthCoeff,
            CssStringFormat.UnitType.Angle => _angleCoeff,
            _ => throw new NotImplementedException()
        };
    }
}
