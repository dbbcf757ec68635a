namespace PrideZa.ConnectionBasicTypes.Check.Anchors
{
    /// <summary>
    /// IAnchorCalculator interface
    /// </summary>
    public interface IAnchorCalculator
    {
        /// <summary>
        /// ExecuteChecks
        /// </summary>
        void ExecuteChecks();
    }
}
