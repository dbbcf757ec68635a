namespace Instances
{
    /// <summary>
    /// Call proxy: sets SameSpanViewModel.SnowLoadAc.
    /// </summary>
    internal static class InstanceHolder107
    {
        internal static void Invoke(Pelvilor.Purlins.ViewModels.SameSpanViewModel viewModel, double value) => viewModel.SnowLoadAc = value;
    }
}
