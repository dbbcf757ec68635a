namespace PurlinChecks
{
    /// <summary>
    /// Call proxy: sets BucklingParameters.UniversalModuleCase.
    /// </summary>
    internal static class InstanceHolder1183
    {
        internal static void c4b4a9b57e2cf43911d0d352e2916ab93(ProfileCheckCalculator3.BucklingParameters target, int value) => target.UniversalModuleCase = value;
    }
}
