using System.Linq;

namespace Pelvilor.Common.Helpers
{
    /// <summary>
    /// Small numeric helpers that the load calculations share.
    /// </summary>
    public static class MathHelper
    {
        /// <summary>
        /// Value at x on the straight line through (x1, y1) and (x2, y2).
        /// </summary>
        public static double Interpolate(double x1, double y1, double x2, double y2, double x)
        {
            return y1 + (y2 - y1) * (x - x1) / (x2 - x1);
        }

        /// <summary>
        /// The value held within min..max.
        /// </summary>
        public static double GetFromInterval(double min, double value, double max)
        {
            return System.Math.Min(System.Math.Max(value, min), max);
        }

        public static double Max(params double[] values)
        {
            return values.Max();
        }

        public static double Min(params double[] values)
        {
            return values.Min();
        }
    }
}
