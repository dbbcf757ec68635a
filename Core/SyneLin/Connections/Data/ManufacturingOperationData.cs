using System;

namespace SyneLin.Connections.Data
{
  /// <summary>
  /// One operation of a connection's sequence: its id and the command that runs it.
  /// </summary>
  public class ManufacturingOperationData
  {
    public int OperationId { get; set; }
    public Guid ConnectionCommandId { get; set; }

    /// <summary>The operation's id, under which its data is kept.</summary>
    public int ParameterId => OperationId;

    /// <summary>The command that runs the operation.</summary>
    public Guid CommandId => ConnectionCommandId;

    /// <summary>Adds a member (segment) operation to the connection's data (its sequence and its data) and gives it back.</summary>
    public static ManufacturingOperationData Member(ConnectionData connectionData, int operationId, Guid commandId, ConnectionCmdData data) => Add(connectionData, operationId, commandId, data);

    /// <summary>Adds an operation that makes parts of the connection to its data and gives it back.</summary>
    public static ManufacturingOperationData ConnectionElement(ConnectionData connectionData, int operationId, Guid commandId, ConnectionCmdData data) => Add(connectionData, operationId, commandId, data);

    private static ManufacturingOperationData Add(ConnectionData connectionData, int operationId, Guid commandId, ConnectionCmdData data)
    {
      var operation = new ManufacturingOperationData { OperationId = operationId, ConnectionCommandId = commandId };
      if (connectionData != null)
      {
        connectionData.ManufacturingSequence.ManufacturingOperations.Add(operation);
        connectionData.ConnectionProperties.Data[operationId] = data;
      }
      return operation;
    }
  }
}
