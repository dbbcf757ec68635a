namespace SyneLin.Connections.Data
{
  /// <summary>
  /// The stored data of the connection library's TimberConnectingPlate operation.
  /// </summary>
  public class TimberConnectingPlateData : PlateDataBase
  {
    public FasteningData FasteningCloseEdge { get; set; } = new FasteningData();

    public FasteningData FasteningMidGirth { get; set; } = new FasteningData();
  }
}
