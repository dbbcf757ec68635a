namespace PrideZa.ConnectionBasicTypes.Check.Anchors
{
    /// <summary>
    /// Common anchor (bolt, stand-off and heavy-duty) checks
    /// </summary>
    public interface ICommonAnchorChecks
    {
        /// <summary>
        /// Bolt tension checks
        /// </summary>
        /// <param name="defaultCalculation">If true default calculation mode is used (as a recommended/safe calculation)</param>
        void BoltTensionResistanceCheck(bool defaultCalculation = false);

        /// <summary>
        /// Cone tension breakout checks
        /// </summary>
        void ConeTensionBreakoutResistanceCheck();

        /// <summary>
        /// Concrete pull-out checks
        /// </summary>
        void ConcretePullOutResistanceCheck();

        /// <summary>
        /// Concrete side face blow-out checks
        /// </summary>
        void ConcreteSideFaceBlowOutResistanceCheck();

        /// <summary>
        /// Steel shear resistance checks
        /// </summary>
        void AnchorShearResistanceCheck();

        /// <summary>
        /// Shear cone resistance checks
        /// </summary>
        void ConcreteShearBreakOutResistanceCheck();

        /// <summary>
        /// Shear-pry-out checks
        /// </summary>
        void ConcreteShearPryOutResistanceCheck();

        /// <summary>
        /// Interaction tension shear checks
        /// </summary>
        void InteractionTensionShearCheck();

    }
}
