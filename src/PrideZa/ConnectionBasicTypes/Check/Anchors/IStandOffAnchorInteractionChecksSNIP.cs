namespace PrideZa.ConnectionBasicTypes.Check.Anchors
{
    /// <summary>
    /// StandOffAnchorInteractionChecksSNIP
    /// </summary>
    public interface IStandOffAnchorInteractionChecksSNIP
    {
        /// <summary>
        /// StandOffInteractionTensionShearSteelCheck
        /// </summary>
        void StandOffInteractionTensionShearSteelCheck();

        /// <summary>
        /// StandOffInteractionTensionShearConcreteCheck
        /// </summary>
        void StandOffInteractionTensionShearConcreteCheck();

    }
}
