namespace Instances
{
    /// <summary>
    /// Call proxy: reads SameSpanViewModel.IsExtendedMode (the per-span input).
    /// </summary>
    internal static class SingletonHolder071
    {
        internal static bool Invoke(Pelvilor.Purlins.ViewModels.SameSpanViewModel viewModel) => viewModel.IsExtendedMode;
    }
}
