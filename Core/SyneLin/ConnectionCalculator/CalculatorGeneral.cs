namespace SyneLin.ConnectionCalculator
{
    /// <summary>
    /// Values and resistances of bolts that several codes share.
    /// </summary>
    public static class CalculatorGeneral
    {
        /// <summary>The design strength of a preloaded bolt's steel, 0.7 of its tensile strength (Rbh = 0.7 Rbun).</summary>
        /// <summary>
        /// EN 1993-1-8 Table 3.4: alpha_v = 0.6, or 0.5 for the classes 4.8, 5.8, 6.8 and 10.9 when
        /// the shear plane passes through the thread.
        /// </summary>
        public static double GetAlfav(string gradeName, bool crossThread)
        {
            string grade = (gradeName ?? string.Empty).Trim();
            bool lowDuctility = grade.EndsWith("4.8") || grade.EndsWith("5.8") || grade.EndsWith("6.8") || grade.EndsWith("10.9");
            return crossThread && lowDuctility ? 0.5 : 0.6;
        }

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
