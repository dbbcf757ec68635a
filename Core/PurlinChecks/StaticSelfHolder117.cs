namespace PurlinChecks
{
    /// <summary>
    /// Call proxy: sets CheckParameters.GetBetaFireResistance.
    /// </summary>
    internal static class StaticSelfHolder117
    {
        internal static void Assign(ProfileCheckCalculator3.CheckParameters target, ProfileCheckCalculator3.BetaFireResistanceFunc value) => target.GetBetaFireResistance = value;
        internal static void Invoke(ProfileCheckCalculator3.CheckParameters target, ProfileCheckCalculator3.BetaFireResistanceFunc value) => target.GetBetaFireResistance = value;
        internal static void Set(ProfileCheckCalculator3.CheckParameters target, ProfileCheckCalculator3.BetaFireResistanceFunc value) => target.GetBetaFireResistance = value;
    }
}
