/*
 * Contract for an asynchronous predictor: Init takes a model name, and Predict turns one parameter
 * object into a results object; both calls take a cancellation token.
 */
using System.Threading;
using System.Threading.Tasks;
using PrideZa.ConDesignProposer.Common.Models;


namespace PrideZa.ConDesignProposer.Common
{
    public interface ICapacityPredictorMachineLearningService
    {
        /// <summary>
        /// asynchronously calls 3D-CD predictor container on Azure
        /// </summary>
        Task<PredictionResultsDals> Predict(PredictorParametersDal predictorParameters, CancellationToken cancellationToken);

        Task Init(string modelName, CancellationToken cancellationToken);
    }
}
