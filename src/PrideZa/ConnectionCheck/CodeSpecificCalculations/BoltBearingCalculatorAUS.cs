/*
 * Subtracts the hole from each bearing distance as the AISC variant does, then adds back half the
 * bolt diameter to both edge and bolt-to-bolt distances.
 */
using PrideZa.ConnectionBasicTypes;
using SyneLin.Connections.Model;

namespace PrideZa.ConnectionCheck.CodeSpecificCalculations;

public class BoltBearingCalculatorAUS: BoltBearingCalculatorBase, IBoltBearingDistancesCalculator
{
    public BoltBearingCalculatorAUS()
    {
        // Example: edge 40, bore hole 22, diameter 20 gives 40 − 11 + 10 = 39.
        boltEdgeDistanceModifier = (edgeDistance, connector) => edgeDistance - connector.Properties.BoreHole / 2 + connector.Properties.Diameter / 2;
           
        boltInterDistanceModifier = (interDistance, connector) => interDistance - connector.Properties.BoreHole + connector.Properties.Diameter / 2;
    }
}
