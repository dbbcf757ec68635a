namespace Instances
{
    /// <summary>
    /// Call proxy: reads SameSpanViewModel.DeadLoad.
    /// </summary>
    internal static class SingletonHolder039
    {
        internal static double Invoke(Pelvilor.Purlins.ViewModels.SameSpanViewModel viewModel) => viewModel.DeadLoad;
    }
}
