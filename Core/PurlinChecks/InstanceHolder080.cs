namespace PurlinChecks
{
    /// <summary>
    /// Call proxy: sets CheckParameters.AlphaZg.
    /// </summary>
    internal static class InstanceHolder080
    {
        internal static void Assign(ProfileCheckCalculator3.CheckParameters target, double value) => target.AlphaZg = value;
        internal static void Invoke(ProfileCheckCalculator3.CheckParameters target, double value) => target.AlphaZg = value;
        internal static void Set(ProfileCheckCalculator3.CheckParameters target, double value) => target.AlphaZg = value;
    }
}
