namespace PurlinChecks
{
    /// <summary>
    /// Call proxy: sets BucklingParameters.BetaA.
    /// </summary>
    internal static class InstanceHolder0792
    {
        internal static void Invoke(ProfileCheckCalculator3.BucklingParameters target, double? value) => target.BetaA = value;
    }
}
