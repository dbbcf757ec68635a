namespace PurlinChecks
{
    /// <summary>
    /// Call proxy: sets CheckParameters.ExLengthForLtb.
    /// </summary>
    internal static class InstanceHolder0903
    {
        internal static void Invoke(ProfileCheckCalculator3.CheckParameters target, bool value) => target.ExLengthForLtb = value;
        internal static void Set(ProfileCheckCalculator3.CheckParameters target, bool value) => target.ExLengthForLtb = value;
        internal static void c4b4a9b57e2cf43911d0d352e2916ab93(ProfileCheckCalculator3.CheckParameters target, bool value) => target.ExLengthForLtb = value;
    }
}
