using System.Collections.Generic;
using CI.Geometry3D;
using PrideZa.ConnectionBasicTypes;
using PrideZa.ConnectionCheck.Detailing.Data;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;

namespace PrideZa.ConnectionCheck.CodeSpecificCalculations.CHN
{
    /// <summary>
    /// A bolt's detailing data under the Chinese code, which checks its edge distances along and
    /// across its shear apart (as BoltDetailingDataSNIP).
    /// </summary>
    public class BoltDetailingDataCHN : BoltDetailingData, IBoltDetailingDataCHN
    {
        public BoltDetailingDataCHN(IConnector connector, IList<IConnector> allConnectors, IList<IOpenConnectorGridPart> connectorGridParts, IDictionary<int, IMatrix44> gridsLCS, IDictionary<int, IList<double>> boltEdgeParallelDistances, IDictionary<int, IList<double>> boltEdgePerpendicularDistances, BoltShearType boltShearType, IConnectorData connectorData)
            : base(connector, allConnectors, connectorGridParts, gridsLCS, connectorData)
        {
            BoltEdgeParallelDistances = boltEdgeParallelDistances;
            BoltEdgePerpendicularDistances = boltEdgePerpendicularDistances;
            BoltShearType = boltShearType;
        }

        public IDictionary<int, IList<double>> BoltEdgeParallelDistances { get; }

        public IDictionary<int, IList<double>> BoltEdgePerpendicularDistances { get; }

        public BoltShearType BoltShearType { get; }
    }
}
