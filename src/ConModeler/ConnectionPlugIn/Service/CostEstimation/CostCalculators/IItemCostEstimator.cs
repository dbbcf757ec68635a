/*
 * Per-item contract that exposes a results entry along with the unit cost and weight it rests on.
 */
using ConModeler.ConnectionPlugIn.DataContract.CostEstimationData;

namespace ConModeler.ConnectionPlugIn.Service.CostEstimation.CostCalculators
{
    public interface IItemCostEstimator
    {
        ICostEstimationItemBase GetResults();

        double GetUnitCost();

        double GetWeight();
    }
}
