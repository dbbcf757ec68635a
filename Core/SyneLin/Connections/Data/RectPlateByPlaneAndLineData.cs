namespace SyneLin.Connections.Data
{
  /// <summary>
  /// The stored data of the connection library's RectPlateByPlaneAndLine operation.
  /// </summary>
  public class RectPlateByPlaneAndLineData : PlateDataBase
  {
  }
}
