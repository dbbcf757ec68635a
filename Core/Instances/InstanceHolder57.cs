namespace Instances
{
    /// <summary>
    /// Call proxy: reads VariableSpanDataViewModel.NumberOfBays.
    /// </summary>
    internal static class InstanceHolder57
    {
        internal static int GetSpanCount(Pelvilor.Purlins.ViewModels.VariableSpanDataViewModel viewModel) => viewModel.NumberOfBays;
    }
}
