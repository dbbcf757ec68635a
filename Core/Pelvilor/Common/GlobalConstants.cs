namespace Pelvilor.Common
{
    /// <summary>
    /// Comparison tolerances: PrecisionN is 1e-N.
    /// </summary>
    public static class GlobalConstants
    {
        public const double Precision4 = 1e-4;
        public const double Precision5 = 1e-5;
        public const double Precision10 = 1e-10;
        public const double Precision16 = 1e-16;
    }
}
