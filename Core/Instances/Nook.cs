namespace Instances
{
    /// <summary>
    /// Call proxy: reads SameSpanViewModel.ImposedLoad.
    /// </summary>
    internal static class Nook
    {
        internal static double Invoke(Pelvilor.Purlins.ViewModels.SameSpanViewModel viewModel) => viewModel.ImposedLoad;
    }
}
