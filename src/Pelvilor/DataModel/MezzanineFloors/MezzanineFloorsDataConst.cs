namespace Pelvilor.DataModel.MezzanineFloors
{
    /// <summary>
    /// Constants are compiled into callers, so changing a value requires rebuilding every assembly
    /// that uses it.
    /// </summary>
    public static class MezzanineFloorsDataConst 
    {
        /// <summary>
        /// For both local effects
        /// </summary>
        public const double Km = 1.04;

        /// <summary>
        /// Only for Cleat
        /// </summary>
        public const double Kcp = 1.09;

        /// <summary>
        /// For both local effects
        /// </summary>
        public const double KmTh = 0.002;

        /// <summary>
        /// Only for Cleat
        /// </summary>
        public const double KcpTh = 0.0018;
        /// <summary>
        /// The notched case uses a smaller mesh size, 0.02 against 0.05.
        /// </summary>
        public const double ConnMeshMaxSize = 0.05;
        public const double ConnWithNotchMeshMaxSize = 0.02;
    }
}
