namespace SyneLin.Connections.Data
{
  /// <summary>
  /// The stored data of the connection library's PlateOpening operation.
  /// </summary>
  public class PlateOpeningData : PlateDataBase
  {
  }
}
