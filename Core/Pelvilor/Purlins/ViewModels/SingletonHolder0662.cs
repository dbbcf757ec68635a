namespace Pelvilor.Purlins.ViewModels
{
    /// <summary>
    /// Call proxy: reads VariableSpanDataViewModel.CombinationsAndLoadCases.
    /// </summary>
    internal static class SingletonHolder0662
    {
        internal static Pelvilor.DataModel.CombinationsAndLoadCases Invoke(VariableSpanDataViewModel viewModel) => viewModel.CombinationsAndLoadCases;
    }
}
