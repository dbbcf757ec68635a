namespace Pelvilor.Purlins.ViewModels
{
    /// <summary>
    /// Call proxy: reads VariableSpanDataViewModel.SnowData.
    /// </summary>
    internal static class SingletonHolder1093
    {
        internal static Pelvilor.DataModel.Snow.SnowLoad Invoke(VariableSpanDataViewModel viewModel) => viewModel.SnowData;
    }
}
