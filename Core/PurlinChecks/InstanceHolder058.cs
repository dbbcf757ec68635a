namespace PurlinChecks
{
    /// <summary>
    /// Call proxy: sets BucklingParameters.GetM0fzSpecial.
    /// </summary>
    internal static class InstanceHolder058
    {
        internal static void Assign(ProfileCheckCalculator3.BucklingParameters target, ProfileCheckCalculator3.BucklingParameters.M0fzFunction value) => target.GetM0fzSpecial = value;
        internal static void Set(ProfileCheckCalculator3.BucklingParameters target, ProfileCheckCalculator3.BucklingParameters.M0fzFunction value) => target.GetM0fzSpecial = value;
        internal static void c4b4a9b57e2cf43911d0d352e2916ab93(ProfileCheckCalculator3.BucklingParameters target, ProfileCheckCalculator3.BucklingParameters.M0fzFunction value) => target.GetM0fzSpecial = value;
    }
}
