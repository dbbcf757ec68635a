namespace SyneLin.Connections.Data
{
  /// <summary>
  /// The stored data of the connection library's RectPlateByReferencePoint operation.
  /// </summary>
  public class RectPlateByReferencePointData : PlateDataBase
  {
  }
}
