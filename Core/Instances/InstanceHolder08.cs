namespace Instances
{
    /// <summary>
    /// Call proxy: reads SameSpanViewModel.SupplementaryLoad.
    /// </summary>
    internal static class InstanceHolder08
    {
        internal static double Invoke(Pelvilor.Purlins.ViewModels.SameSpanViewModel viewModel) => viewModel.SupplementaryLoad;
    }
}
