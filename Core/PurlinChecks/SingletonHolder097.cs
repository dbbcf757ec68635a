namespace PurlinChecks
{
    /// <summary>
    /// Call proxy: sets CheckParameters.C2.
    /// </summary>
    internal static class SingletonHolder097
    {
        internal static void Assign(ProfileCheckCalculator3.CheckParameters target, double value) => target.C2 = value;
        internal static void Invoke(ProfileCheckCalculator3.CheckParameters target, double value) => target.C2 = value;
        internal static void Set(ProfileCheckCalculator3.CheckParameters target, double value) => target.C2 = value;
    }
}
