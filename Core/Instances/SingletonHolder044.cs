namespace Instances
{
    /// <summary>
    /// Call proxy: reads SameSpanViewModel.SnowLoadAc.
    /// </summary>
    internal static class SingletonHolder044
    {
        internal static double Invoke(Pelvilor.Purlins.ViewModels.SameSpanViewModel viewModel) => viewModel.SnowLoadAc;
    }
}
