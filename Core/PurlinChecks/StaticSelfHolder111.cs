namespace PurlinChecks
{
    /// <summary>
    /// Call proxy: sets BucklingParameters.Khu.
    /// </summary>
    internal static class StaticSelfHolder111
    {
        internal static void Invoke(ProfileCheckCalculator3.BucklingParameters target, double? value) => target.Khu = value;
    }
}
