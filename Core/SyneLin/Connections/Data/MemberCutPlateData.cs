namespace SyneLin.Connections.Data
{
  /// <summary>
  /// The stored data of the connection library's MemberCutPlate operation.
  /// </summary>
  public class MemberCutPlateData : PlateDataBase
  {
  }
}
