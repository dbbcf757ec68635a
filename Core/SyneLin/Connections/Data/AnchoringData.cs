namespace SyneLin.Connections.Data
{
  /// <summary>
  /// The stored data of the connection library's Anchoring operation.
  /// </summary>
  public class AnchoringData : ConnectionCmdData, IBoltableData
  {
    public FasteningData Fastening { get; set; }
  }
}
