namespace Instances
{
    /// <summary>
    /// Call proxy: reads SameSpanViewModel.WindPressure0.
    /// </summary>
    internal static class Sentinel03
    {
        internal static double Invoke(Pelvilor.Purlins.ViewModels.SameSpanViewModel viewModel) => viewModel.WindPressure0;
    }
}
