/*
 * Read-only inputs for anchor detailing: the anchors to compare, the connector grid parts, and
 * local coordinate matrices keyed by integer.
 */
using CI.Geometry3D;
using SyneLin.Connections.Model;
using System.Collections.Generic;

namespace PrideZa.ConnectionCheck.Detailing.Data
{
	public interface IAnchorDetailingData
	{
		IList<IConnector> ConnectorsToCompare { get; }

		IList<IOpenConnectorGridPart> ConnectorGridParts { get; }

		IDictionary<int, IMatrix44> GridsLCS { get; }
	}
}
