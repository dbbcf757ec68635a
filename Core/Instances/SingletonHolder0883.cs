namespace Instances
{
    /// <summary>
    /// Call proxy: reads SameSpanViewModel.NumberOfWindZonesPressure.
    /// </summary>
    internal static class SingletonHolder0883
    {
        internal static int Invoke(Pelvilor.Purlins.ViewModels.SameSpanViewModel viewModel) => viewModel.NumberOfWindZonesPressure;
    }
}
