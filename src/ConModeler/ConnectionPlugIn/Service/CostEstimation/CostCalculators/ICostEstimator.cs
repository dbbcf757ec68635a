/*
 * Contract for an estimator that fills a CostEstimationResults object passed in by the caller,
 * drawing on unit cost, element weight and error logger services.
 */
using ConModeler.ConnectionPlugIn.DataContract.CostEstimationData;
using ConModeler.ConnectionPlugIn.Service.CostEstimation.CostCalculators.Logger;
using ConModeler.ConnectionPlugIn.Service.CostEstimation.Services;

namespace ConModeler.ConnectionPlugIn.Service.CostEstimation.CostCalculators
{
    interface ICostEstimator
    {
        void EstimateCost(CostEstimationResults costEstimationResults,
            IUnitCostService unitCostService,
            IElementWeightService elementWeightService,
            ICostEstimationLogger costEstimationLogger);

        /// <summary>
        /// Only the results object is passed here, with no services, so it can work only from data
        /// reachable through that object.
        /// </summary>
        void UpdateTotalCost(CostEstimationResults costEstimationResults);
    }
}
