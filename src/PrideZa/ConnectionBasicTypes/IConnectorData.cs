using SyneLin.Connections.Model;
using CI.Geometry3D;
using System.Collections.Generic;

namespace PrideZa.ConnectionBasicTypes
{
	/// <summary>
	/// Connector data interface
	/// </summary>
	public interface IConnectorData
	{
		/// <summary>
		/// Geometric data
		/// </summary>
		IEnumerable<IOpenConnectorGrid> Grids { get; set; }

		/// <summary>
		/// Geometric data
		/// </summary>
		IEnumerable<IOpenAnchorGrid> AnchorGrids { get; set; }

		/// <summary>
		/// Geometric data of pin grids
		/// </summary>
		IEnumerable<IOpenPinGrid> PinGrids { get; set; }

		/// <summary>
		/// Geometric data
		/// </summary>
		IEnumerable<IOpenConnectorGrid> BoltsAndPreloadedBoltsGrids { get; set; }

		/// <summary>
		/// Local coordinate system of each connector
		/// </summary>
		IDictionary<int, IMatrix44> BoltsLCS { get; set; }

		/// <summary>
		/// List of fillers ids
		/// </summary>
		IList<int> FillerPlates { get; set; }

		/// <summary>
		/// List of all connectors in bending
		/// </summary>
		IEnumerable<IConnector> ConnectorsInBending { get; set; }

	}
}
