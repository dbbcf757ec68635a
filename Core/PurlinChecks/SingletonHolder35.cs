namespace PurlinChecks
{
    /// <summary>
    /// Call proxy: reads the calculator's elastic modulus E (the stiffness a side rail's load
    /// factor divides by).
    /// </summary>
    internal static class SingletonHolder35
    {
        internal static double Get(ProfileCheckCalculator3 calculator) => calculator.E;
    }
}
