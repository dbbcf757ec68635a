namespace Instances
{
    /// <summary>
    /// Call proxy: reads SameSpanViewModel.RoofAngle.
    /// </summary>
    internal static class SingletonHolder059
    {
        internal static double Invoke(Pelvilor.Purlins.ViewModels.SameSpanViewModel viewModel) => viewModel.RoofAngle;
    }
}
