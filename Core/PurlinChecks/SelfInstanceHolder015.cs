namespace PurlinChecks
{
    /// <summary>
    /// Call proxy: sets BucklingParameters.GetM0fz.
    /// </summary>
    internal static class SelfInstanceHolder015
    {
        internal static void Assign(ProfileCheckCalculator3.BucklingParameters target, ProfileCheckCalculator3.BucklingParameters.M0fzFunction value) => target.GetM0fz = value;
        internal static void Invoke(ProfileCheckCalculator3.BucklingParameters target, ProfileCheckCalculator3.BucklingParameters.M0fzFunction value) => target.GetM0fz = value;
        internal static void Set(ProfileCheckCalculator3.BucklingParameters target, ProfileCheckCalculator3.BucklingParameters.M0fzFunction value) => target.GetM0fz = value;
    }
}
