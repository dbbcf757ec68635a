/*
 * Read-only inputs for checking one bolt: the connector and its grid, connectors to compare
 * against, grid parts, bolt and preloaded-bolt grids, and local coordinate matrices.
 */
using System.Collections.Generic;
using CI.Geometry3D;
using SyneLin.Connections.Model;

namespace PrideZa.ConnectionCheck.Detailing.Data
{
	/// <summary>
	/// The AISC GetBolt2BoltSpacingCoefficient takes this data but returns a value from the steel
	/// settings only.
	/// </summary>
	public interface IBoltDetailingData
	{
		IConnector Connector { get; }

		IOpenConnectorGrid CurrentBoltGrid { get; }

		IList<IConnector> ConnectorsToCompare { get; }

		IList<IOpenConnectorGridPart> ConnectorGridParts { get; }

		IEnumerable<IOpenConnectorGrid> BoltsAndPreloadedBoltsGrids { get; }

		IDictionary<int, IMatrix44> GridsLCS { get; }

		IList<int> FillerPlates { get; }
	}
}
