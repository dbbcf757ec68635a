namespace PrideZa.ConnectionBasicTypes.Check.Anchors
{
    /// <summary>
    ///  StandOffAnchorConcreteInteractionChecks
    /// </summary>
    public interface IStandOffAnchorConcreteInteractionChecks
    {
        /// <summary>
        /// InteractionTensionShearConcreteCheck
        /// </summary>
        void InteractionTensionShearConcreteCheck();
    }
}
