namespace SyneLin.Connections.Data
{
  /// <summary>
  /// The stored data of the connection library's CutPlate operation.
  /// </summary>
  public class CutPlateData : PlateDataBase
  {
  }
}
