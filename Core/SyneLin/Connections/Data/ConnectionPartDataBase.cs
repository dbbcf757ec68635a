namespace SyneLin.Connections.Data
{
  /// <summary>
  /// The base of the stored data of an operation that makes parts of a connection.
  /// </summary>
  public abstract class ConnectionPartDataBase : ConnectionCmdData
  {
  }
}
