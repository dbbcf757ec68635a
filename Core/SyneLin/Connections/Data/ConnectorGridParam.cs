using System.Collections.Generic;
using System.Linq;
using SyneLin.Connections.Model;

namespace SyneLin.Connections.Data
{
  /// <summary>
  /// The parameters of a connector grid operation (see <see cref="IConnectorGridParam"/>).
  /// </summary>
  public class ConnectorGridParam : IConnectorGridParam
  {
    public ConnectorGridParam()
    {
    }

    /// <summary>A copy of the source's parameters.</summary>
    public ConnectorGridParam(IConnectorGridParam source)
    {
      OperationId = source.OperationId;
      BIMId = source.BIMId;
      ConnectorGridMyPlates = source.ConnectorGridMyPlates?.ToList();
      ConnectorGridMyConnector = source.ConnectorGridMyConnector;
    }

    public int OperationId { get; set; }

    public int BIMId { get; set; }

    public IList<IPlate> ConnectorGridMyPlates { get; set; } = new List<IPlate>();

    public IConnectorProperties ConnectorGridMyConnector { get; set; }
  }
}
