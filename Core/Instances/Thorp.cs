namespace Instances
{
    /// <summary>
    /// Call proxy: sets SameSpanViewModel.WindUplift.
    /// </summary>
    internal static class Thorp
    {
        internal static void Invoke(Pelvilor.Purlins.ViewModels.SameSpanViewModel viewModel, double value) => viewModel.WindUplift = value;
    }
}
