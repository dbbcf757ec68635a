using System;

namespace PrideZa.ConnectionCheck.Detailing.Constraints
{
    class ConstraintsHelper
    {
        /// <summary>
        /// Rounds to 5 decimals, so diameters that differ only by floating-point noise compare
        /// equal.
        /// </summary>
        internal static double GetBoltDiameterRounded(double diameter)
        {
            return Math.Round(diameter, 5);
        }
    }
}
