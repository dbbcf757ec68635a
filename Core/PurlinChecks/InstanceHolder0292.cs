namespace PurlinChecks
{
    /// <summary>
    /// Call proxy: sets BucklingParameters.KLT.
    /// </summary>
    internal static class InstanceHolder0292
    {
        internal static void c4b4a9b57e2cf43911d0d352e2916ab93(ProfileCheckCalculator3.BucklingParameters target, double? value) => target.KLT = value;
    }
}
