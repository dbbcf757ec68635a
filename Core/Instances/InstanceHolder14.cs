namespace Instances
{
    /// <summary>
    /// Call proxy: reads SameSpanViewModel.WindPressure1.
    /// </summary>
    internal static class InstanceHolder14
    {
        internal static double Invoke(Pelvilor.Purlins.ViewModels.SameSpanViewModel viewModel) => viewModel.WindPressure1;
    }
}
