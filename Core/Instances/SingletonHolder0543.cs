namespace Instances
{
    /// <summary>
    /// Call proxy: reads SameSpanViewModel.WindPressure.
    /// </summary>
    internal static class SingletonHolder0543
    {
        internal static double Invoke(Pelvilor.Purlins.ViewModels.SameSpanViewModel viewModel) => viewModel.WindPressure;
    }
}
