namespace PurlinChecks
{
    /// <summary>
    /// Call proxy: sets CheckParameters.C3.
    /// </summary>
    internal static class InstanceHolder0132
    {
        internal static void Assign(ProfileCheckCalculator3.CheckParameters target, double value) => target.C3 = value;
        internal static void Invoke(ProfileCheckCalculator3.CheckParameters target, double value) => target.C3 = value;
        internal static void Set(ProfileCheckCalculator3.CheckParameters target, double value) => target.C3 = value;
    }
}
