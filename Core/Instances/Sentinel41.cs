namespace Instances
{
    /// <summary>
    /// Call proxy: reads SameSpanViewModel.Profile1.
    /// </summary>
    internal static class Sentinel41
    {
        internal static string Invoke(Pelvilor.Purlins.ViewModels.SameSpanViewModel viewModel) => viewModel.Profile1;
    }
}
