namespace SyneLin.Connections.Data
{
  /// <summary>
  /// The stored data of the connection library's CutCommand operation.
  /// </summary>
  public class CutCommandData : ConnectionCmdData
  {
  }
}
