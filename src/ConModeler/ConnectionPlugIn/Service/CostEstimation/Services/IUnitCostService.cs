/*
 * Gives unit costs per item, with separate rates for fillet welds, butt welds, connectors and
 * steel plates.
 */
using SyneLin.Connections.Model;

namespace ConModeler.ConnectionPlugIn.Service.CostEstimation.Services
{
    public interface IUnitCostService
    {
        double GetFilletWeldUnitCost(IWeld weld);

        double GetButtWeldUnitCost(IWeld weld);

        double GetConnectorUnitCost(IConnector connector);

        double GetSteelUnitCost(IPlate plate);
    }
}
