using System.Collections.Generic;

namespace SyneLin.Connections.Data
{
  /// <summary>
  /// The data of a connection's operations by operation id.
  /// </summary>
  public class ConnectionPropData
  {
    public Dictionary<int, ConnectionCmdData> Data { get; set; } = new Dictionary<int, ConnectionCmdData>();

    public ConnectionPropData Commands => this;

    public Dictionary<int, ConnectionCmdData> Items => Data;

    public ConnectionCmdData GetCommand(int operationId) => Data.TryGetValue(operationId, out var data) ? data : null;

    public void Add(int operationId, ConnectionCmdData data) => Data[operationId] = data;
  }
}
