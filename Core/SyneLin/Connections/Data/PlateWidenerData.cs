namespace SyneLin.Connections.Data
{
  /// <summary>
  /// The stored data of the connection library's PlateWidener operation.
  /// </summary>
  public class PlateWidenerData : PlateDataBase
  {
  }
}
