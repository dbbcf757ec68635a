namespace PurlinChecks
{
    /// <summary>
    /// Call proxy: sets BucklingParameters.Distorsion.
    /// </summary>
    internal static class InstanceHolder0193
    {
        internal static void Assign(ProfileCheckCalculator3.BucklingParameters target, bool value) => target.Distorsion = value;
        internal static void Invoke(ProfileCheckCalculator3.BucklingParameters target, bool value) => target.Distorsion = value;
        internal static void Set(ProfileCheckCalculator3.BucklingParameters target, bool value) => target.Distorsion = value;
    }
}
