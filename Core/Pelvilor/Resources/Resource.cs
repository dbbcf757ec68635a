namespace Pelvilor.Resources
{
    /// <summary>
    /// Labels of the parapet drawings (WindCalcAtic): zone names and dimension captions, each
    /// caption followed by its value and strSuffixMeters.
    /// </summary>
    public static class Resource
    {
        public static string strPlan => "p";
        public static string strModelHeight => "h = ";
        public static string strAticHeight => "hp = ";
        public static string strReferenceHeight => "ze = ";
        public static string strReferenceLength => "0.3h = ";
        public static string strAverageLength => "l = ";
        public static string strAverageLengthHalf => "l/2 = ";
        public static string strModelLength => "b = ";
        public static string strSuffixMeters => " m";
        public static string BuildingHasEntireUniformCrossSection => "The wall and roof heights do not add up to the building height. Take the roof height as the difference?";
    }
}
