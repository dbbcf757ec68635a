namespace PrideZa.ConnectionBasicTypes.Check.Anchors
{
    /// <summary>
    /// Hilti anchor specific checks
    /// </summary>
    public interface IHiltiAnchorChecks
    {
        /// <summary>
        /// Plate bearing force check
        /// </summary>
        void AnchorBearingResistanceCheck();
    }
}
