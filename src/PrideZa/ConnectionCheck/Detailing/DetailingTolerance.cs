namespace PrideZa.ConnectionCheck.Detailing
{
    /// <summary>
    /// Specifies the tolerance for comparison of checks on detailing
    /// </summary>
    internal class DetailingTolerance
    {
        //Used for example in formulas like throatThicknessMin - currentThroat
        internal const double WeldSize = 0.001 * 0.001; //0.001 mm /the dimension units are [mm]/
        /// <summary>
        /// 0.001 * 0.001 is 1e-6 in model units. It equals 0.001 mm only if those units are metres,
        /// despite the [mm] remarks.
        /// </summary>
        internal const double PlateThickness = 0.001 /*mm*/ * 0.001 /*mm*/;
        internal const double BoltDistance = 0.001 * 0.001; //0.001 mm /the dimension units are [mm]/
    }
}
