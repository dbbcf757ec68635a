/*
 * Read-only bundle of the inputs for anchor detailing checks: the connectors to compare, the
 * connector grid parts and the grid coordinate matrices keyed by connector id. The constructor
 * keeps the given collections themselves, so later changes to them show through.
 */
using CI.Geometry3D;
using SyneLin.Connections.Model;
using System.Collections.Generic;

namespace PrideZa.ConnectionCheck.Detailing.Data
{
    public class AnchorDetailingData : IAnchorDetailingData
    {
        public AnchorDetailingData(IList<IConnector> allConnectors,
            IList<IOpenConnectorGridPart> connectorGridParts,
            IDictionary<int, IMatrix44> gridsLCS)
        {
            ConnectorsToCompare = allConnectors;
            ConnectorGridParts = connectorGridParts;
            GridsLCS = gridsLCS;
        }

        public IList<IConnector> ConnectorsToCompare { get; }

        public IList<IOpenConnectorGridPart> ConnectorGridParts { get; }

        public IDictionary<int, IMatrix44> GridsLCS { get; }
    }
}
