namespace PurlinChecks
{
    /// <summary>
    /// Call proxy: sets BucklingParameters.GetL0Mfz.
    /// </summary>
    internal static class InstanceHolder018
    {
        internal static void Assign(ProfileCheckCalculator3.BucklingParameters target, ProfileCheckCalculator3.BucklingParameters.L0Function value) => target.GetL0Mfz = value;
    }
}
