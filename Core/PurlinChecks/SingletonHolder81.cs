namespace PurlinChecks
{
    /// <summary>
    /// Call proxy: sets ProfileCheckCalculator3.kE_θ.
    /// </summary>
    internal static class SingletonHolder81
    {
        internal static void Invoke(ProfileCheckCalculator3 calculator, double value) => calculator.kE_θ = value;
    }
}
