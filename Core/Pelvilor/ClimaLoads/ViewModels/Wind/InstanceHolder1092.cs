namespace Pelvilor.ClimaLoads.ViewModels.Wind
{
    /// <summary>
    /// Call proxy: reads WindLoadViewModel.HeightArc.
    /// </summary>
    internal static class InstanceHolder1092
    {
        internal static double c949c1f9717b25ab294829b24496140f0(WindLoadViewModel viewModel) => viewModel.HeightArc;
    }
}
