namespace SyneLin.ConnectionCalculator
{
    /// <summary>
    /// Values and resistances of bolts that several codes share.
    /// </summary>
    public static class CalculatorGeneral
    {
        /// <summary>The design strength of a preloaded bolt's steel, 0.7 of its tensile strength (Rbh = 0.7 Rbun).</summary>
        public static double GetPreloadedForce(double fu)
        {
            return 0.7 * fu;
        }

        /// <summary>A preloaded bolt's preload force, 0.7 fu times its tensile area.</summary>
        public static double GetPreloadedForce(double fu, double tensionArea)
        {
            return GetPreloadedForce(fu) * tensionArea;
        }

        /// <summary>
        /// A bolt's tension resistance k2 fub As / gamma_M2 (EN 1993-1-8 Table 3.4), times the factor where
        /// one is given (NaN: none).
        /// </summary>
        public static double BoltTensionResistance(double k2, double fub, double tensionArea, double gammaM2, double factor)
        {
            double resistance = k2 * fub * tensionArea / gammaM2;
            return double.IsNaN(factor) ? resistance : resistance * factor;
        }
    }
}
