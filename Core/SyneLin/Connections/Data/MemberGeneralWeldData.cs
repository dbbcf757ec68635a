namespace SyneLin.Connections.Data
{
  /// <summary>
  /// The stored data of the connection library's MemberGeneralWeld operation.
  /// </summary>
  public class MemberGeneralWeldData : ConnectionCmdData
  {
  }
}
