namespace Instances
{
    /// <summary>
    /// Call proxy: reads SameSpanViewModel.Profile0.
    /// </summary>
    internal static class SingletonHolder024
    {
        internal static string Invoke(Pelvilor.Purlins.ViewModels.SameSpanViewModel viewModel) => viewModel.Profile0;
    }
}
