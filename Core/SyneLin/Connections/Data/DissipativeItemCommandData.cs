namespace SyneLin.Connections.Data
{
  /// <summary>
  /// The stored data of the connection library's DissipativeItemCommand operation.
  /// </summary>
  public class DissipativeItemCommandData : ConnectionCmdData
  {
  }
}
