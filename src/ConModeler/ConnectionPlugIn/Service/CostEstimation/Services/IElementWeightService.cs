using SyneLin.Connections.Model;

namespace ConModeler.ConnectionPlugIn.Service.CostEstimation.Services
{
    public interface IElementWeightService
    {
        double CalculateFilletWeldWeight(IWeld weld);

        /// <summary>
        /// Bevel and double bevel weld weights also take the plate thickness, unlike fillet welds.
        /// </summary>
        double CalculateBevelWeldWeight(IWeld weld, double plateTh);

        double CalculateDoubleBevelWeldWeight(IWeld weld, double plateTh);

        /// <summary>
        /// Connector weight depends on the grip length given.
        /// </summary>
        double CalculateConnectorWeight(IConnector connector, double gripLength);

        // this method is different in that it may return false
        // when a structural steel weight could not be calculated
        bool CalculateSteelPlateWeight(IPlate plate, out double weight);
    }
}
