namespace PurlinChecks
{
    /// <summary>
    /// Call proxy: sets CheckParameters.Zg.
    /// </summary>
    internal static class SingletonHolder118
    {
        internal static void Assign(ProfileCheckCalculator3.CheckParameters target, double value) => target.Zg = value;
        internal static void Invoke(ProfileCheckCalculator3.CheckParameters target, double value) => target.Zg = value;
        internal static void Set(ProfileCheckCalculator3.CheckParameters target, double value) => target.Zg = value;
    }
}
