/*
 * Holds imperial bolt diameters from 5/8 in to 1 1/4 in as metres (1 in = 0.0254 m), plus a
 * diameter rounding helper.
 */
using System;

namespace PrideZa.ConnectionCheck.Detailing.Constraints
{
    class ConstraintsHelper
    {
        internal const double Inch5_8 = 0.015875;
        internal const double Inch3_4 = 0.01905;
        internal const double Inch7_8 = 0.022225;
        internal const double Inch1 = 0.0254;
        internal const double Inch1_1_8 = 0.028575;
        internal const double Inch1_1_4 = 0.03175;

        /// <summary>
        /// Five decimals in metres is 0.01 mm; for example, 0.0190500003 becomes 0.01905.
        /// </summary>
        internal static double GetBoltDiameterRounded(double diameter)
        {
            return Math.Round(diameter, 5);
        }
    }
}
