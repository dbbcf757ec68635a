namespace PurlinChecks
{
    /// <summary>
    /// Call proxy: sets CheckParameters.C1.
    /// </summary>
    internal static class StaticSelfHolder065
    {
        internal static void Assign(ProfileCheckCalculator3.CheckParameters target, double value) => target.C1 = value;
        internal static void Invoke(ProfileCheckCalculator3.CheckParameters target, double value) => target.C1 = value;
        internal static void Set(ProfileCheckCalculator3.CheckParameters target, double value) => target.C1 = value;
    }
}
