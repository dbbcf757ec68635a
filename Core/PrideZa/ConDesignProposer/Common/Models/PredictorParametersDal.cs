namespace PrideZa.ConDesignProposer.Common.Models
{
    /// <summary>
    /// The parameters of a connection the machine-learning predictor takes.
    /// </summary>
    public class PredictorParametersDal
    {
    }
}
