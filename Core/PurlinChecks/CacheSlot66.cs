namespace PurlinChecks
{
    /// <summary>
    /// Call proxy: sets StabilityLoadData.Mh0.
    /// </summary>
    internal static class CacheSlot66
    {
        internal static void Apply(ProfileCheckCalculator3.StabilityLoadData target, double value) => target.Mh0 = value;
        internal static void Assign(ProfileCheckCalculator3.StabilityLoadData target, double value) => target.Mh0 = value;
        internal static void Invoke(ProfileCheckCalculator3.StabilityLoadData target, double value) => target.Mh0 = value;
        internal static void Set(ProfileCheckCalculator3.StabilityLoadData target, double value) => target.Mh0 = value;
        internal static void c4b4a9b57e2cf43911d0d352e2916ab93(ProfileCheckCalculator3.StabilityLoadData target, double value) => target.Mh0 = value;
    }
}
