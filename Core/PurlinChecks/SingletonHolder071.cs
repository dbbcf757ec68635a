namespace PurlinChecks
{
    /// <summary>
    /// Call proxy: sets BucklingParameters.GetBetaFireResistance.
    /// </summary>
    internal static class SingletonHolder071
    {
        internal static void Assign(ProfileCheckCalculator3.BucklingParameters target, ProfileCheckCalculator3.BetaFireResistanceFunc value) => target.GetBetaFireResistance = value;
        internal static void Invoke(ProfileCheckCalculator3.BucklingParameters target, ProfileCheckCalculator3.BetaFireResistanceFunc value) => target.GetBetaFireResistance = value;
        internal static void Set(ProfileCheckCalculator3.BucklingParameters target, ProfileCheckCalculator3.BetaFireResistanceFunc value) => target.GetBetaFireResistance = value;
        internal static void c4b4a9b57e2cf43911d0d352e2916ab93(ProfileCheckCalculator3.BucklingParameters target, ProfileCheckCalculator3.BetaFireResistanceFunc value) => target.GetBetaFireResistance = value;
    }
}
