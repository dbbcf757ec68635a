namespace SyneLin.Connections.Data
{
  /// <summary>
  /// The stored data of the connection library's MemberAddedMember operation.
  /// </summary>
  public class MemberAddedMemberData : ConnectionCmdData
  {
  }
}
