namespace Instances
{
    /// <summary>
    /// Call proxy: reads SameSpanViewModel.CalculationSettings.
    /// </summary>
    internal static class Lark
    {
        internal static Pelvilor.DataModel.Purlins.SameSpanDataCalculationSettings Invoke(Pelvilor.Purlins.ViewModels.SameSpanViewModel viewModel) => viewModel.CalculationSettings;
    }
}
