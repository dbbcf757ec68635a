namespace SyneLin.Connections.Data
{
  /// <summary>
  /// The stored data of the connection library's MemberCutBeam operation.
  /// </summary>
  public class MemberCutBeamData : ConnectionCmdData
  {
  }
}
