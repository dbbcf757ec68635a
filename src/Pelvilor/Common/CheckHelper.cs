/*
 * Rounds a ratio to two decimals: 0.8765 becomes 0.88.
 */
namespace Pelvilor.Common
{
    public static class CheckHelper
    {
        public static double GetPrettyUtilization(double d)
        {
            return System.Math.Round(d * 100.0, 0) / 100.0;
        }
    }
}
