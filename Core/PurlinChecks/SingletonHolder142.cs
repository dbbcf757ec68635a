namespace PurlinChecks
{
    /// <summary>
    /// Call proxy: sets SectionCheckBase.DoubleProfile.
    /// </summary>
    internal static class SingletonHolder142
    {
        internal static void Assign(ProfileCheckCalculator3.SectionCheckBase target, bool value) => target.DoubleProfile = value;
        internal static void Set(ProfileCheckCalculator3.SectionCheckBase target, bool value) => target.DoubleProfile = value;
    }
}
