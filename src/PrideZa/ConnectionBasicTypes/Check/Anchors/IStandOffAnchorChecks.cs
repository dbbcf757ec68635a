namespace PrideZa.ConnectionBasicTypes.Check.Anchors
{
    /// <summary>
    /// Stand-off anchor specific checks
    /// </summary>
    public interface IStandOffAnchorChecks
    {
        /// <summary>
        /// Bending capacity of stand-off
        /// </summary>
        void StandOffBendingCapacityCheck();

        /// <summary>
        /// Shear resistance of stand-off
        /// </summary>
        void StandOffShearCapacityCheck();

        /// <summary>
        /// StandOff compression
        /// </summary>
        /// <param name="defaultCalculation">If true default calculation mode is used (as a recommended/safe calculation)</param>
        void StandOffCompressionCapacity(bool defaultCalculation = false);

        /// <summary>
        /// StandOff tensile capacity
        /// </summary>
        /// <param name="defaultCalculation">If true default calculation mode is used (as a recommended/safe calculation)</param>
        void StandOffTensileCapacityCheck(bool defaultCalculation = false);

    }
}
