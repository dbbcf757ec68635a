namespace Instances
{
    /// <summary>
    /// Call proxy: reads SameSpanViewModel.StrutsCount0.
    /// </summary>
    internal static class Cove
    {
        internal static int Invoke(Pelvilor.Purlins.ViewModels.SameSpanViewModel viewModel) => viewModel.StrutsCount0;
    }
}
