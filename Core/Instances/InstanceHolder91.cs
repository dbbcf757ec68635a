namespace Instances
{
    /// <summary>
    /// Call proxy: reads SameSpanViewModel.SnowLoad.
    /// </summary>
    internal static class InstanceHolder91
    {
        internal static double Invoke(Pelvilor.Purlins.ViewModels.SameSpanViewModel viewModel) => viewModel.SnowLoad;
    }
}
