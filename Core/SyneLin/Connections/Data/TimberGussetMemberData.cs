namespace SyneLin.Connections.Data
{
  /// <summary>
  /// The stored data of the connection library's TimberGussetMember operation.
  /// </summary>
  public class TimberGussetMemberData : ConnectionCmdData, IBoltableData
  {
    public FasteningData Fastening { get; set; }
  }
}
