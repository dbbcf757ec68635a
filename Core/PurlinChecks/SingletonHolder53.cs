namespace PurlinChecks
{
    /// <summary>
    /// Call proxy: sets CheckParameters.Psi.
    /// </summary>
    internal static class SingletonHolder53
    {
        internal static void Assign(ProfileCheckCalculator3.CheckParameters target, double value) => target.Psi = value;
        internal static void Invoke(ProfileCheckCalculator3.CheckParameters target, double value) => target.Psi = value;
        internal static void Set(ProfileCheckCalculator3.CheckParameters target, double value) => target.Psi = value;
    }
}
