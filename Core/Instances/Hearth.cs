namespace Instances
{
    /// <summary>
    /// Call proxy: reads SameSpanViewModel.NumberOfWindZonesUplift.
    /// </summary>
    internal static class Hearth
    {
        internal static int Invoke(Pelvilor.Purlins.ViewModels.SameSpanViewModel viewModel) => viewModel.NumberOfWindZonesUplift;
    }
}
