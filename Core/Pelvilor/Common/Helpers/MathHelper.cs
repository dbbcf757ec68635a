using System;
using System.Linq;

namespace Pelvilor.Common.Helpers
{
    /// <summary>
    /// Number helpers of the modules: comparisons to a number of decimal places, extremes of
    /// several values, clamping and linear interpolation.
    /// </summary>
    public static class MathHelper
    {
        private const double Tolerance = 1e-9;

        /// <summary>
        /// -1, 0 or 1 as a is smaller than, equal to or larger than b, both taken to the given
        /// number of decimal places.
        /// </summary>
        public static int CompareTo(double a, double b, int decimals)
        {
            return Math.Round(a - b, decimals).CompareTo(0.0);
        }

        public static bool IsSmaller(double a, double b, int decimals) => CompareTo(a, b, decimals) < 0;

        public static bool IsLarger(double a, double b, int decimals) => CompareTo(a, b, decimals) > 0;

        public static bool AlmostEqual(double a, double b) => Math.Abs(a - b) <= Tolerance * Math.Max(1.0, Math.Max(Math.Abs(a), Math.Abs(b)));

        public static double Min(params double[] values) => values.Min();

        public static double Max(params double[] values) => values.Max();

        /// <summary>
        /// The value of largest magnitude, sign kept; the first of equal magnitudes wins.
        /// </summary>
        public static double MaxAbs(params double[] values) => values.Aggregate((a, v) => Math.Abs(v) > Math.Abs(a) ? v : a);

        public static float MaxAbs(params float[] values) => values.Aggregate((a, v) => Math.Abs(v) > Math.Abs(a) ? v : a);

        /// <summary>
        /// The value held within min and max.
        /// </summary>
        public static double GetFromInterval(double min, double value, double max) => Math.Max(min, Math.Min(value, max));

        /// <summary>
        /// The value at x on the straight line through (x1, y1) and (x2, y2).
        /// </summary>
        public static double Interpolate(double x1, double y1, double x2, double y2, double x)
        {
            return x2 == x1 ? y1 : y1 + (y2 - y1) * (x - x1) / (x2 - x1);
        }
    }
}
