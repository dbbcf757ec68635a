namespace Instances
{
    /// <summary>
    /// Call proxy: reads SameSpanViewModel.WindUplift0.
    /// </summary>
    internal static class SingletonHolder0273
    {
        internal static double Invoke(Pelvilor.Purlins.ViewModels.SameSpanViewModel viewModel) => viewModel.WindUplift0;
    }
}
