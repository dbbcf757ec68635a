namespace SyneLin.Connections.Data
{
  /// <summary>
  /// The stored data of the connection library's WorkPlane operation.
  /// </summary>
  public class WorkPlaneData : ConnectionCmdData
  {
  }
}
