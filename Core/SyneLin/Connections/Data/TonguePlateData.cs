namespace SyneLin.Connections.Data
{
  /// <summary>
  /// The stored data of the connection library's TonguePlate operation.
  /// </summary>
  public class TonguePlateData : PlateDataBase, IBoltableData
  {
    public FasteningData Fastening { get; set; }
  }
}
