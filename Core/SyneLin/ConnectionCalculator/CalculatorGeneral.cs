namespace SyneLin.ConnectionCalculator
{
    /// <summary>
    /// Values of bolts that several codes share.
    /// </summary>
    public static class CalculatorGeneral
    {
        /// <summary>The design strength of a preloaded bolt's steel, 0.7 of its tensile strength (Rbh = 0.7 Rbun).</summary>
        public static double GetPreloadedForce(double fu)
        {
            return 0.7 * fu;
        }
    }
}
