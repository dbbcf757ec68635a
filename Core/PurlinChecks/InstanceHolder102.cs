namespace PurlinChecks
{
    /// <summary>
    /// Call proxy: sets ProfileCheckCalculator3.ky_θ.
    /// </summary>
    internal static class InstanceHolder102
    {
        internal static void Invoke(ProfileCheckCalculator3 calculator, double value) => calculator.ky_θ = value;
    }
}
