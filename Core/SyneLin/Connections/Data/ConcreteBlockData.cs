namespace SyneLin.Connections.Data
{
  /// <summary>
  /// The stored data of the connection library's ConcreteBlock operation.
  /// </summary>
  public class ConcreteBlockData : ConnectionCmdData
  {
  }
}
