namespace Instances
{
    /// <summary>
    /// Call proxy: reads SameSpanViewModel.WindUplift2.
    /// </summary>
    internal static class InstanceHolder68
    {
        internal static double Invoke(Pelvilor.Purlins.ViewModels.SameSpanViewModel viewModel) => viewModel.WindUplift2;
    }
}
