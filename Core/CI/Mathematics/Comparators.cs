namespace CI.Mathematics
{
    /// <summary>
    /// Comparisons of doubles against intervals, within a given precision.
    /// </summary>
    public static class Comparators
    {
        /// <summary>
        /// True when value lies in the interval [min, max], both ends included, each widened by precision.
        /// </summary>
        public static bool InIntervalBoth(double min, double max, double value, double precision)
        {
            return value >= min - precision && value <= max + precision;
        }
    }
}
