namespace PrideZa.ConnectionBasicTypes.Check.Anchors
{
    /// <summary>
    /// StandOffAnchorSteelInteractionChecks
    /// </summary>
    public interface IStandOffAnchorSteelInteractionChecks
    {
        /// <summary>
        /// InteractionTensionShearSteelCheck
        /// </summary>
        void InteractionTensionShearSteelCheck();
    }
}
