namespace PurlinChecks
{
    /// <summary>
    /// Call proxy: sets BucklingParameters.Lcrz.
    /// </summary>
    internal static class InstanceHolder0462
    {
        internal static void Assign(ProfileCheckCalculator3.BucklingParameters target, double? value) => target.Lcrz = value;
        internal static void Set(ProfileCheckCalculator3.BucklingParameters target, double? value) => target.Lcrz = value;
        internal static void c4b4a9b57e2cf43911d0d352e2916ab93(ProfileCheckCalculator3.BucklingParameters target, double? value) => target.Lcrz = value;
    }
}
