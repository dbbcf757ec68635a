namespace PurlinChecks
{
    /// <summary>
    /// Call proxy: sets BucklingParameters.GetKappaRSpecial.
    /// </summary>
    internal static class InstanceHolder027
    {
        internal static void Assign(ProfileCheckCalculator3.BucklingParameters target, ProfileCheckCalculator3.BucklingParameters.KappaRFunction value) => target.GetKappaRSpecial = value;
        internal static void Set(ProfileCheckCalculator3.BucklingParameters target, ProfileCheckCalculator3.BucklingParameters.KappaRFunction value) => target.GetKappaRSpecial = value;
        internal static void c4b4a9b57e2cf43911d0d352e2916ab93(ProfileCheckCalculator3.BucklingParameters target, ProfileCheckCalculator3.BucklingParameters.KappaRFunction value) => target.GetKappaRSpecial = value;
    }
}
