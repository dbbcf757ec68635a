/*
 * Shrinks stored bearing distances by the bolt hole, half the bore hole per edge distance and a
 * full bore hole per bolt-to-bolt distance.
 */
using PrideZa.ConnectionBasicTypes;
using SyneLin.Connections.Model;

namespace PrideZa.ConnectionCheck.CodeSpecificCalculations;

public class BoltBearingCalculatorAISC: BoltBearingCalculatorBase, IBoltBearingDistancesCalculator
{
    public BoltBearingCalculatorAISC()
    {
        // Example: edge 40 with bore hole 22 gives 40 − 11 = 29.
        boltEdgeDistanceModifier = (edgeDistance, connector) => edgeDistance - connector.Properties.BoreHole / 2;
            
        boltInterDistanceModifier = (interDistance, connector) => interDistance - connector.Properties.BoreHole;
    }
}
