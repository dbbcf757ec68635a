namespace SyneLin.Connections.Data
{
  /// <summary>
  /// The stored data of the connection library's Splice operation.
  /// </summary>
  public class SpliceData : PlateDataBase, IBoltableData
  {
    public FasteningData Fastening { get; set; }
  }
}
