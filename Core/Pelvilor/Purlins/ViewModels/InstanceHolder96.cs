namespace Pelvilor.Purlins.ViewModels
{
    /// <summary>
    /// Call proxy: sets VariableSpanDataViewModel.WeightOfBeam.
    /// </summary>
    internal static class InstanceHolder96
    {
        internal static void Invoke(VariableSpanDataViewModel viewModel, string weight) => viewModel.WeightOfBeam = weight;
    }
}
