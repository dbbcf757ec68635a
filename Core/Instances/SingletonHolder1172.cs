namespace Instances
{
    /// <summary>
    /// Call proxy: reads SameSpanViewModel.NormalForce.
    /// </summary>
    internal static class SingletonHolder1172
    {
        internal static double Invoke(Pelvilor.Purlins.ViewModels.SameSpanViewModel viewModel) => viewModel.NormalForce;
    }
}
