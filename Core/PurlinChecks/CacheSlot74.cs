namespace PurlinChecks
{
    /// <summary>
    /// Call proxy: sets SectionCheckBase.Distorsion.
    /// </summary>
    internal static class CacheSlot74
    {
        internal static void Assign(ProfileCheckCalculator3.SectionCheckBase target, bool value) => target.Distorsion = value;
        internal static void Invoke(ProfileCheckCalculator3.SectionCheckBase target, bool value) => target.Distorsion = value;
        internal static void Set(ProfileCheckCalculator3.SectionCheckBase target, bool value) => target.Distorsion = value;
        internal static void UpdateCalcSettings(ProfileCheckCalculator3.SectionCheckBase target, bool value) => target.Distorsion = value;
    }
}
