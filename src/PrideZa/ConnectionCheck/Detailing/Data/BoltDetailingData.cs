/*
 * Gathers the inputs for checking one bolt's detailing. These are the bolt itself, the connectors
 * to compare with, the grid parts and grid matrices, and, from the connector data, the filler
 * plates and the bolt and preloaded-bolt grids. Only CurrentBoltGrid is computed, and it is
 * searched again on every read.
 */
using CI.Geometry3D;
using SyneLin.Connections.Model;
using PrideZa.ConnectionBasicTypes;
using System.Collections.Generic;
using System.Linq;

namespace PrideZa.ConnectionCheck.Detailing.Data
{
    public class BoltDetailingData : IBoltDetailingData
    {
        public BoltDetailingData(IConnector connector, 
            IList<IConnector> allConnectors,
            IList<IOpenConnectorGridPart> connectorGridParts,
            IDictionary<int, IMatrix44> gridsLCS,
            IConnectorData connectorData)
        {
            Connector = connector;
            ConnectorsToCompare = allConnectors;
            ConnectorGridParts = connectorGridParts;
            GridsLCS = gridsLCS;
            // connectorData must not be null. Its two values are read once, here.
            FillerPlates = connectorData.FillerPlates;
            BoltsAndPreloadedBoltsGrids = connectorData.BoltsAndPreloadedBoltsGrids;
        }

        public IConnector Connector { get; }

        public IOpenConnectorGrid CurrentBoltGrid => GetCurrentBoltGrid();

        public IList<IConnector> ConnectorsToCompare { get; }

        public IList<IOpenConnectorGridPart> ConnectorGridParts { get; }

        public IEnumerable<IOpenConnectorGrid> BoltsAndPreloadedBoltsGrids { get; }

        public IDictionary<int, IMatrix44> GridsLCS { get; }

        public IList<int> FillerPlates { get; }

        private IOpenConnectorGrid GetCurrentBoltGrid()
        {
            // Returns the first grid holding a fastener with this connector's UniqueId. Returns
            // null when no grid has one or when the grid list is null.
            return BoltsAndPreloadedBoltsGrids?.Where(grid => grid.Fasteners.Any(fastener =>
               fastener.UniqueId == Connector.UniqueId)).FirstOrDefault();
        }
    }
}
