namespace Pelvilor.ClimaLoads.ViewModels.Wind
{
    /// <summary>
    /// Call proxy: reads the climate module's WL_ArchNotCorrect message.
    /// </summary>
    internal static class InstanceHolder029
    {
        internal static string c949c1f9717b25ab294829b24496140f0() => Pelvilor.ClimaLoads.Properties.Resources.WL_ArchNotCorrect;
    }
}
