using System.Collections.Generic;
using SyneLin.Connections.Model;

namespace SyneLin.Connections.Data
{
  /// <summary>
  /// The parameters of a connector grid operation: its operation and BIM ids, the plates it
  /// passes through (the first one carries its rectangle) and its connector.
  /// </summary>
  public interface IConnectorGridParam
  {
    int OperationId { get; }

    int BIMId { get; }

    IList<IPlate> ConnectorGridMyPlates { get; set; }

    IConnectorProperties ConnectorGridMyConnector { get; }
  }
}
