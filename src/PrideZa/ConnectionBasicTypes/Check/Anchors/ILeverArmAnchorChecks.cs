namespace PrideZa.ConnectionBasicTypes.Check.Anchors
{
    /// <summary>
    /// Lever arm anchor specific checks
    /// </summary>
    public interface ILeverArmAnchorChecks
    {
        /// <summary>
        /// Anchor nonsymetric shear resistance checks
        /// </summary>
        void AnchorShearResistanceCheckLeverArm();
    }
}
