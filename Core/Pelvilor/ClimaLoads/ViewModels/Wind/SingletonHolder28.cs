namespace Pelvilor.ClimaLoads.ViewModels.Wind
{
    /// <summary>
    /// Call proxy: reads WindLoadViewModel.RoofType.
    /// </summary>
    internal static class SingletonHolder28
    {
        internal static Pelvilor.DataModel.Wind.RadioButtonsRoofType c949c1f9717b25ab294829b24496140f0(WindLoadViewModel viewModel) => viewModel.RoofType;
    }
}
