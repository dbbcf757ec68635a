namespace SyneLin.Connections.Data
{
  /// <summary>
  /// The stored data of the connection library's MemberTransversalStiffener operation.
  /// </summary>
  public class MemberTransversalStiffenerData : PlateDataBase
  {
  }
}
