namespace SyneLin.Connections.Data
{
  /// <summary>
  /// The stored data of the connection library's MemberLongitudinalStiffener operation.
  /// </summary>
  public class MemberLongitudinalStiffenerData : PlateDataBase
  {
  }
}
