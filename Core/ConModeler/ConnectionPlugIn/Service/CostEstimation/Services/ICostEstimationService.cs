using ConModeler.ConnectionPlugIn.DataContract.CostEstimationData;
using SyneLin.Connections.Model;

namespace ConModeler.ConnectionPlugIn.Service.CostEstimation.Services
{
    /// <summary>
    /// The cost estimate of a connection model. The connection editor takes it from its container when one is registered.
    /// </summary>
    public interface ICostEstimationService
    {
        CostEstimationResults EstimateCost(IConnectionModel connectionModel);
    }
}
