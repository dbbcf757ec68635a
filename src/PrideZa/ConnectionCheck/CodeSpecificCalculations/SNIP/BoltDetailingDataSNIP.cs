/*
 * Extends the base bolt detailing data with per-connector edge-distance maps for parallel and
 * perpendicular shear and with the bolt shear type. BoltDetailingCalculatorSNIP reads these
 * through IBoltDetailingDataSNIP and requires that interface. The maps are keyed by connector
 * UniqueId, with lists ordered like the connector grid-part plates. The constructor stores the
 * given dictionary references, and the get-only properties are never reassigned.
 */
using PrideZa.ConnectionCheck.Detailing.Data;
using SyneLin.Connections.Model;
using CI.Geometry3D;
using PrideZa.ConnectionBasicTypes;
using SyneLin.Connections.Data;

namespace PrideZa.ConnectionCheck.CodeSpecificCalculations.SNIP;

using System.Collections.Generic;

public class BoltDetailingDataSNIP: BoltDetailingData, IBoltDetailingDataSNIP
{
    public BoltDetailingDataSNIP(IConnector connector, IList<IConnector> allConnectors,
        IList<IOpenConnectorGridPart> connectorGridParts, IDictionary<int, IMatrix44> gridsLCS,
        IDictionary<int, IList<double>> boltEdgeParallelDistances,
        IDictionary<int, IList<double>> boltEdgePerpendicularDistances,
        BoltShearType boltShearType,
        IConnectorData connectorData)
        : base(connector, allConnectors, connectorGridParts, gridsLCS, connectorData)
    {
        BoltEdgeParallelDistances = boltEdgeParallelDistances;
        BoltEdgePerpendicularDistances = boltEdgePerpendicularDistances;
        BoltShearType = boltShearType;
    }
        
    /// <summary>
    /// The calculator reads this map when testing shear parallel to the edge, and the next map when
    /// testing shear perpendicular to it.
    /// </summary>
    public IDictionary<int, IList<double>> BoltEdgeParallelDistances { get; }
    public IDictionary<int, IList<double>> BoltEdgePerpendicularDistances { get; }
    public BoltShearType BoltShearType { get; }
}
