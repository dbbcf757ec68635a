namespace Pelvilor.Purlins.ViewModels
{
    /// <summary>
    /// Call proxy: reads VariableSpanDataViewModel.IsSnowAccumulation.
    /// </summary>
    internal static class SingletonHolder0422
    {
        internal static bool Invoke(VariableSpanDataViewModel viewModel) => viewModel.IsSnowAccumulation;
    }
}
