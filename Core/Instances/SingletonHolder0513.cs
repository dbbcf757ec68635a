namespace Instances
{
    /// <summary>
    /// Call proxy: sets SameSpanViewModel.SnowLoad.
    /// </summary>
    internal static class SingletonHolder0513
    {
        internal static void Invoke(Pelvilor.Purlins.ViewModels.SameSpanViewModel viewModel, double value) => viewModel.SnowLoad = value;
    }
}
