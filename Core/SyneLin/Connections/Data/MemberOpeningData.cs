namespace SyneLin.Connections.Data
{
  /// <summary>
  /// The stored data of the connection library's MemberOpening operation.
  /// </summary>
  public class MemberOpeningData : PlateDataBase
  {
  }
}
