/*
 * Extends the generic bolt detailing data with a read-only grip length, which is set at
 * construction and read by BoltDetailingCalculatorIS through IBoltDetailingDataIS.
 */
using System.Collections.Generic;
using CI.Geometry3D;
using SyneLin.Connections.Model;
using PrideZa.ConnectionBasicTypes;
using PrideZa.ConnectionCheck.Detailing.Data;

namespace PrideZa.ConnectionCheck.CodeSpecificCalculations.IS
{
	public class BoltDetailingDataIS : BoltDetailingData, IBoltDetailingDataIS
	{
		public BoltDetailingDataIS(IConnector connector, IList<IConnector> allConnectors, IList<IOpenConnectorGridPart> connectorGridParts, IDictionary<int, IMatrix44> gridsLCS, double gripLength, IConnectorData connectorData)
			: base(connector, allConnectors, connectorGridParts, gridsLCS, connectorData)
		{
			this.GripLength = gripLength;
		}

		public double GripLength { get; }
	}
}
