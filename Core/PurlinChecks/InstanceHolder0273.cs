namespace PurlinChecks
{
    /// <summary>
    /// Call proxy: sets BucklingParameters.GetKappaR.
    /// </summary>
    internal static class InstanceHolder0273
    {
        internal static void Assign(ProfileCheckCalculator3.BucklingParameters target, ProfileCheckCalculator3.BucklingParameters.KappaRFunction value) => target.GetKappaR = value;
        internal static void Invoke(ProfileCheckCalculator3.BucklingParameters target, ProfileCheckCalculator3.BucklingParameters.KappaRFunction value) => target.GetKappaR = value;
        internal static void Set(ProfileCheckCalculator3.BucklingParameters target, ProfileCheckCalculator3.BucklingParameters.KappaRFunction value) => target.GetKappaR = value;
    }
}
