namespace Instances
{
    /// <summary>
    /// Call proxy: reads SameSpanViewModel.Profile2.
    /// </summary>
    internal static class SingletonHolder061
    {
        internal static string Invoke(Pelvilor.Purlins.ViewModels.SameSpanViewModel viewModel) => viewModel.Profile2;
    }
}
