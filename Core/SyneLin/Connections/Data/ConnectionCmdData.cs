
namespace SyneLin.Connections.Data
{
  /// <summary>
  /// The stored data of one operation of a connection: its operation id, name and whether the
  /// operation needs no user's attention.
  /// </summary>
  public class ConnectionCmdData : IConnectionCmdData, IConnectionPartData
  {
    public int OperationId { get; set; }
    public string Name { get; set; }

    /// <summary>False when the operation was given by a user rather than made by the program.</summary>
    public bool IsOK { get; set; } = true;

    /// <summary>True for an operation read in with the connection, false for one the user added.</summary>
    public bool Imported { get; set; }

    /// <summary>The operation's id (under which its data is kept).</summary>
    public int Id => OperationId;

    /// <summary>The name of the command that runs the operation (null where the data names none).</summary>
    public virtual string CommandId => null;
  }
}
