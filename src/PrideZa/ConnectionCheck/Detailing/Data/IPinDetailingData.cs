using SyneLin.Connections.Model;
using PrideZa.ConnectionBasicTypes;
using System.Collections.Generic;

namespace PrideZa.ConnectionCheck.Detailing.Data
{
	/// <summary>
	/// Defines data for pin detailing
	/// </summary>
	public interface IPinDetailingData
	{
		/// <summary>
		/// Pin to check
		/// </summary>
		IConnector Connector { get; }

		/// <summary>
		/// Grids to check
		/// </summary>
		IList<IOpenConnectorGridPart> ConnectorGridParts { get; }

		/// <summary>
		/// Result data for pin check
		/// </summary>
		IPinCheckResData PinCheckResData { get; }
	}
}
