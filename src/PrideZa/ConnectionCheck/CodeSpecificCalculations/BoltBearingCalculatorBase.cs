/*
 * Applies two replaceable distance modifiers to the edge and bolt-to-bolt distance lists that
 * BearingGeometryData stores per bolt, keyed by the connector's UniqueId. Code-specific subclasses
 * assign both modifiers in their constructors, and all three Get methods call them, so they must
 * be set before any lookup runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PrideZa.ConnectionBasicTypes;
using SyneLin.Connections.Model;

namespace PrideZa.ConnectionCheck.CodeSpecificCalculations;

public abstract class BoltBearingCalculatorBase
{
    /// <summary>
    /// Each modifier takes a raw distance and the connector and returns the code-specific distance;
    /// it stays null until a subclass assigns it.
    /// </summary>
    public Func<double, IConnector, double> boltEdgeDistanceModifier { get; set; }
    public Func<double, IConnector, double> boltInterDistanceModifier { get; set; }

    public IList<double> GetCodeSpecificEdgeDistances(BearingGeometryData boltBearingDistances,
            IConnector connector)
    {
        IList<double> edgeDistances = new List<double>();
        // Returns null, not an empty list, when the bolt has no edge-distance entry; the
        // inter-distance method below behaves the same way.
        if (boltBearingDistances.EdgeDistancesByBoltID.TryGetValue(connector.UniqueId, out edgeDistances))
        {
            return edgeDistances.Select(d => boltEdgeDistanceModifier(d, connector)).ToList();
        }
        return null;
    }    
        
    public IList<double> GetCodeSpecificInterDistances(BearingGeometryData boltBearingDistances,
        IConnector connector)
    {
        IList<double> interDistances = new List<double>();
        if (boltBearingDistances.InternalDistancesByBoltID.TryGetValue(connector.UniqueId, out interDistances))
        {
            return interDistances.Select(d => boltInterDistanceModifier(d, connector)).ToList();
        }
        return null;
    }

    public IList<double> GetCodeSpecificBoltBearingDistances(BearingGeometryData boltBearingDistances,
        IConnector connector)
    {
        IList<double> distances = new List<double>();
        IList<double> edgeDistances = new List<double>();
        if (boltBearingDistances.EdgeDistancesByBoltID.TryGetValue(connector.UniqueId, out edgeDistances))
        {
            // A value of 0 means no cap: it is used both when the bolt has no inter-distance entry
            // and when its list is empty.
            double minBoltInterDistance = 0;
            IList<double> interDistances = new List<double>();
            if (boltBearingDistances.InternalDistancesByBoltID.TryGetValue(connector.UniqueId, out interDistances))
            {
                minBoltInterDistance = interDistances.Count != 0 ? interDistances.Min() : 0;
            }

            // Each edge distance is capped by the modified smallest bolt-to-bolt distance. With
            // identity modifiers, edges 30 and 45 and a smallest inter distance of 35 give 30 and
            // 35.
            distances = edgeDistances.Select(d => Math.Min(boltEdgeDistanceModifier(d, connector),
                    minBoltInterDistance != 0 ? boltInterDistanceModifier(minBoltInterDistance, connector) : Double.MaxValue))
                .ToList();
        }
        // Unlike the other two methods, this returns an empty list rather than null when the bolt
        // has no edge distances.
        return distances;
    }
}
