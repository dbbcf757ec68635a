namespace SyneLin.Connections.Data
{
  /// <summary>
  /// The stored data of the connection library's GussetPlate operation.
  /// </summary>
  public class GussetPlateData : PlateDataBase
  {
  }
}
