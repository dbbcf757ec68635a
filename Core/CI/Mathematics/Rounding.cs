using System;

namespace CI.Mathematics
{
    /// <summary>
    /// Rounding of a value to a multiple of a step.
    /// </summary>
    public static class Rounding
    {
        /// <summary>
        /// The multiple of the step nearest to the value ("up": the next multiple at or above it, "down": at or
        /// below it); a step of zero or less leaves the value as it is.
        /// </summary>
        public static double Mround2(double value, double step, string direction = null)
        {
            if (step <= 0.0)
            {
                return value;
            }

            // The quotient is trimmed first, so 0.3 / 0.1 (2.9999999999999996) counts as 3 steps.
            double steps = Math.Round(value / step, 9);
            steps = direction == "up" ? Math.Ceiling(steps) : direction == "down" ? Math.Floor(steps) : Math.Round(steps, MidpointRounding.AwayFromZero);
            return steps * step;
        }
    }
}
