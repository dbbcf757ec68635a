namespace SyneLin.Connections.Data
{
  /// <summary>
  /// The stored data of the connection library's Rib operation.
  /// </summary>
  public class RibData : PlateDataBase
  {
  }
}
