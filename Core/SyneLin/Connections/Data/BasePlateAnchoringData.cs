namespace SyneLin.Connections.Data
{
  /// <summary>
  /// The stored data of the connection library's BasePlateAnchoring operation.
  /// </summary>
  public class BasePlateAnchoringData : ConnectionCmdData, IBoltableData
  {
    public FasteningData Fastening { get; set; }
  }
}
