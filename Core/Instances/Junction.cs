namespace Instances
{
    /// <summary>
    /// Call proxy: reads SameSpanViewModel.WindUplift1.
    /// </summary>
    internal static class Junction
    {
        internal static double Invoke(Pelvilor.Purlins.ViewModels.SameSpanViewModel viewModel) => viewModel.WindUplift1;
    }
}
