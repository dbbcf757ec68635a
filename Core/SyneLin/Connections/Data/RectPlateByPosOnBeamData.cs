namespace SyneLin.Connections.Data
{
  /// <summary>
  /// The stored data of the connection library's RectPlateByPosOnBeam operation.
  /// </summary>
  public class RectPlateByPosOnBeamData : PlateDataBase
  {
  }
}
