namespace Pelvilor.ClimaLoads.ViewModels.Wind
{
    /// <summary>
    /// Call proxy: reads WindLoadViewModel.RefHeightRidge.
    /// </summary>
    internal static class Hub
    {
        internal static double c949c1f9717b25ab294829b24496140f0(WindLoadViewModel viewModel) => viewModel.RefHeightRidge;
    }
}
