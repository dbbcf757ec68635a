namespace SyneLin.Connections.Data
{
  /// <summary>
  /// The stored data of the connection library's CutPlateData2 operation.
  /// </summary>
  public class CutPlateData2 : PlateDataBase
  {
  }
}
