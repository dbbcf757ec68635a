namespace SyneLin.Connections.Data
{
  /// <summary>
  /// The stored data of the connection library's Plate2Plate operation.
  /// </summary>
  public class Plate2PlateData : PlateDataBase, IBoltableData
  {
    public FasteningData Fastening { get; set; }
  }
}
