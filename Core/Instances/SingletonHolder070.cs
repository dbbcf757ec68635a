namespace Instances
{
    /// <summary>
    /// Call proxy: whether the cantilever picture's purlin has additional stiffeners over a defined
    /// distance, i.e. the cantilever screen's reinforcement (up to ReinforcementEndPosition).
    /// </summary>
    internal static class SingletonHolder070
    {
        internal static bool IsUseAdditStiffenersForDefinedDistance(Pelvilor.Purlins.ViewModels.CantileverImageViewModel viewModel) => viewModel.CalcModel?.IsReinforcement == true;
    }
}
