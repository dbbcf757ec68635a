namespace SyneLin.Connections.Data
{
  /// <summary>
  /// The stored data of the connection library's MemberLatTorRestraint operation.
  /// </summary>
  public class MemberLatTorRestraintData : ConnectionCmdData
  {
  }
}
