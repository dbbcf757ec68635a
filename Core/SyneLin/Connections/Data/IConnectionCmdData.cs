namespace SyneLin.Connections.Data
{
  /// <summary>
  /// The data of one operation of a connection, as a design proposes it.
  /// </summary>
  public interface IConnectionCmdData
  {
  }
}
