namespace Instances
{
    /// <summary>
    /// Call proxy: reads SameSpanViewModel.ProfileDepth.
    /// </summary>
    internal static class Sentinel68
    {
        internal static string Invoke(Pelvilor.Purlins.ViewModels.SameSpanViewModel viewModel) => viewModel.ProfileDepth;
    }
}
