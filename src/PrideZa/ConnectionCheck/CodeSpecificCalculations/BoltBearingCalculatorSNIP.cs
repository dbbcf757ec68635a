/*
 * Sets both base-class modifiers to identity functions, so edge and bolt-to-bolt bearing distances
 * pass through the base methods unchanged.
 */
using PrideZa.ConnectionBasicTypes;
using SyneLin.Connections.Model;

namespace PrideZa.ConnectionCheck.CodeSpecificCalculations;

public class BoltBearingCalculatorSNIP: BoltBearingCalculatorBase, IBoltBearingDistancesCalculator
{
    public BoltBearingCalculatorSNIP()
    {
        boltEdgeDistanceModifier = (edgeDistance, connector) => edgeDistance;
            
        boltInterDistanceModifier = (interDistance, connector) => interDistance;
    }
}
