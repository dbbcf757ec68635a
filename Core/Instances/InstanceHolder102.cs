namespace Instances
{
    /// <summary>
    /// Call proxy: reads SameSpanViewModel.ImposedLoad2.
    /// </summary>
    internal static class InstanceHolder102
    {
        internal static double Invoke(Pelvilor.Purlins.ViewModels.SameSpanViewModel viewModel) => viewModel.ImposedLoad2;
    }
}
