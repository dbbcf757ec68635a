namespace Instances
{
    /// <summary>
    /// Call proxy: sets SameSpanViewModel.SnowLoadAcc_2.
    /// </summary>
    internal static class SingletonHolder0363
    {
        internal static void Invoke(Pelvilor.Purlins.ViewModels.SameSpanViewModel viewModel, double value) => viewModel.SnowLoadAcc_2 = value;
    }
}
