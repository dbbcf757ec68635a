namespace PrideZa.ConnectionBasicTypes.SharedSettings.Models
{
    /// <summary>
    /// Calculation settings every code shares.
    /// </summary>
    public class CalculationCommon
    {
        public AnalysisCommon Analysis { get; set; } = new AnalysisCommon();
    }
}
