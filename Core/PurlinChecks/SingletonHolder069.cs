namespace PurlinChecks
{
    /// <summary>
    /// Call proxy: sets BucklingParameters.GetL0.
    /// </summary>
    internal static class SingletonHolder069
    {
        internal static void Assign(ProfileCheckCalculator3.BucklingParameters target, ProfileCheckCalculator3.BucklingParameters.L0Function value) => target.GetL0 = value;
        internal static void Invoke(ProfileCheckCalculator3.BucklingParameters target, ProfileCheckCalculator3.BucklingParameters.L0Function value) => target.GetL0 = value;
        internal static void Set(ProfileCheckCalculator3.BucklingParameters target, ProfileCheckCalculator3.BucklingParameters.L0Function value) => target.GetL0 = value;
        internal static void c4b4a9b57e2cf43911d0d352e2916ab93(ProfileCheckCalculator3.BucklingParameters target, ProfileCheckCalculator3.BucklingParameters.L0Function value) => target.GetL0 = value;
    }
}
