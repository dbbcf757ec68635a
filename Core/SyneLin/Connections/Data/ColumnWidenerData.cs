namespace SyneLin.Connections.Data
{
  /// <summary>
  /// The stored data of the connection library's ColumnWidener operation.
  /// </summary>
  public class ColumnWidenerData : PlateDataBase
  {
  }
}
