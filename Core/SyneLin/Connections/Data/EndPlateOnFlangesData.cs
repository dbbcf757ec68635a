namespace SyneLin.Connections.Data
{
  /// <summary>
  /// The stored data of the connection library's EndPlateOnFlanges operation.
  /// </summary>
  public class EndPlateOnFlangesData : PlateDataBase
  {
  }
}
