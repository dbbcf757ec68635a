namespace Instances
{
    /// <summary>
    /// Call proxy: reads SameSpanViewModel.StrutsCount2.
    /// </summary>
    internal static class SingletonHolder0673
    {
        internal static int Invoke(Pelvilor.Purlins.ViewModels.SameSpanViewModel viewModel) => viewModel.StrutsCount2;
    }
}
