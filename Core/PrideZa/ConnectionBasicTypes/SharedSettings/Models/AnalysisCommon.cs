namespace PrideZa.ConnectionBasicTypes.SharedSettings.Models
{
    /// <summary>
    /// Analysis settings every code shares.
    /// </summary>
    public class AnalysisCommon
    {
        public AnalysisGeneralCommon AnalysisGeneral { get; set; } = new AnalysisGeneralCommon();

        public ConcreteBlockCommon ConcreteBlock { get; set; } = new ConcreteBlockCommon();
    }
}
