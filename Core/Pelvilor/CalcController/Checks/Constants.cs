namespace Pelvilor.CalcController.Checks
{
    /// <summary>
    /// Ids of the load cases in the same-span structural model, in the order
    /// SameSpanStructuralModelBuilder creates them without a second imposed case (self weight 1,
    /// dead 2, additional 3, imposed 4, snow 5, wind pressure 6, wind uplift 7, accidental snow 8
    /// and 9).
    /// </summary>
    public static class Constants
    {
        public const int SNOW = 5;
        public const int QW1B = 6;
        public const int QWMEAN = 6;
        public const int SNOWACC1 = 8;
        public const int SNOWACC2 = 9;

        /// <summary>The same-span report's name in the project's working folder, and its log event's action.</summary>
        public const string TCreportName = "Report";

        /// <summary>Joins the two combinations of a critical pair (Z and Y) in the eaves export.</summary>
        public const string MultiLoadSeparator = " / ";
    }
}
