namespace Instances
{
    /// <summary>
    /// Call proxy: reads SameSpanViewModel.DeflectionLimit2.
    /// </summary>
    internal static class SingletonHolder079
    {
        internal static double Invoke(Pelvilor.Purlins.ViewModels.SameSpanViewModel viewModel) => viewModel.DeflectionLimit2;
    }
}
