namespace PurlinChecks
{
    /// <summary>
    /// Call proxy: sets BucklingParameters.BayLength.
    /// </summary>
    internal static class InstanceHolder1112
    {
        internal static void Assign(ProfileCheckCalculator3.BucklingParameters target, double value) => target.BayLength = value;
        internal static void Invoke(ProfileCheckCalculator3.BucklingParameters target, double value) => target.BayLength = value;
        internal static void Set(ProfileCheckCalculator3.BucklingParameters target, double value) => target.BayLength = value;
        internal static void c4b4a9b57e2cf43911d0d352e2916ab93(ProfileCheckCalculator3.BucklingParameters target, double value) => target.BayLength = value;
    }
}
