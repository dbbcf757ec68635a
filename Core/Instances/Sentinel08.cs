namespace Instances
{
    /// <summary>
    /// Call proxy: reads SameSpanViewModel.BaysCount.
    /// </summary>
    internal static class Sentinel08
    {
        internal static int Invoke(Pelvilor.Purlins.ViewModels.SameSpanViewModel viewModel) => viewModel.BaysCount;
    }
}
