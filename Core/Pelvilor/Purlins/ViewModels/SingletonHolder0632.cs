namespace Pelvilor.Purlins.ViewModels
{
    /// <summary>
    /// Call proxy: sets VariableSpanViewModel.Struts.
    /// </summary>
    internal static class SingletonHolder0632
    {
        internal static void Invoke(VariableSpanViewModel viewModel, int struts) => viewModel.Struts = struts;
    }
}
