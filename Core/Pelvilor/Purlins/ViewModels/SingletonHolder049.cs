namespace Pelvilor.Purlins.ViewModels
{
    /// <summary>
    /// Call proxy: sets VariableSpanDataViewModel.ResultsErrorMessage.
    /// </summary>
    internal static class SingletonHolder049
    {
        internal static void Invoke(VariableSpanDataViewModel viewModel, string message) => viewModel.ResultsErrorMessage = message;
    }
}
