namespace PurlinChecks
{
    /// <summary>
    /// Call proxy: sets CheckParameters.Struts.
    /// </summary>
    internal static class InstanceHolder0442
    {
        internal static void Assign(ProfileCheckCalculator3.CheckParameters target, int value) => target.Struts = value;
        internal static void Invoke(ProfileCheckCalculator3.CheckParameters target, int value) => target.Struts = value;
        internal static void Set(ProfileCheckCalculator3.CheckParameters target, int value) => target.Struts = value;
    }
}
