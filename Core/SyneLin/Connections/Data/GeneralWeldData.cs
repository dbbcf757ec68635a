namespace SyneLin.Connections.Data
{
  /// <summary>
  /// The stored data of the connection library's GeneralWeld operation.
  /// </summary>
  public class GeneralWeldData : ConnectionCmdData
  {
  }
}
