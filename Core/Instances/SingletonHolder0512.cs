namespace Instances
{
    /// <summary>
    /// Call proxy: reads SameSpanViewModel.StrutsCount1.
    /// </summary>
    internal static class SingletonHolder0512
    {
        internal static int Invoke(Pelvilor.Purlins.ViewModels.SameSpanViewModel viewModel) => viewModel.StrutsCount1;
    }
}
