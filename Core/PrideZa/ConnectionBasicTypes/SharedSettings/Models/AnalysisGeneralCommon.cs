namespace PrideZa.ConnectionBasicTypes.SharedSettings.Models
{
    /// <summary>
    /// General analysis settings every code shares: whether the detailing checks run, and the
    /// friction coefficient of a slip-resistant joint.
    /// </summary>
    public class AnalysisGeneralCommon
    {
        public bool Detailing { get; set; } = true;

        public double FrictionCoefficientInSlipResistance { get; set; } = 0.3;
    }
}
