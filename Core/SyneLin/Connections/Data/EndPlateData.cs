namespace SyneLin.Connections.Data
{
  /// <summary>
  /// The stored data of the connection library's EndPlate operation.
  /// </summary>
  public class EndPlateData : PlateDataBase, IBoltableData
  {
    public FasteningData Fastening { get; set; }
  }
}
