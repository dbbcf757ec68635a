namespace Instances
{
    /// <summary>
    /// Call proxy: reads SameSpanViewModel.WindPressure2.
    /// </summary>
    internal static class Isle
    {
        internal static double Invoke(Pelvilor.Purlins.ViewModels.SameSpanViewModel viewModel) => viewModel.WindPressure2;
    }
}
