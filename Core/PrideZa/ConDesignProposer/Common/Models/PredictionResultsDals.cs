namespace PrideZa.ConDesignProposer.Common.Models
{
    /// <summary>
    /// The capacities the machine-learning predictor returns for a connection.
    /// </summary>
    public class PredictionResultsDals
    {
    }
}
