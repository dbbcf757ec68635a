namespace Pelvilor.Purlins.ViewModels
{
    /// <summary>
    /// Call proxy: sets VariableSpanDataViewModel.LoadWidth.
    /// </summary>
    internal static class Zinc
    {
        internal static void Invoke(VariableSpanDataViewModel viewModel, double loadWidth) => viewModel.LoadWidth = loadWidth;
    }
}
