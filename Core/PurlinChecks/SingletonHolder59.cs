namespace PurlinChecks
{
    /// <summary>
    /// Call proxy: sets BucklingParameters.AlphaMfz.
    /// </summary>
    internal static class SingletonHolder59
    {
        internal static void Invoke(ProfileCheckCalculator3.BucklingParameters target, double? value) => target.AlphaMfz = value;
    }
}
