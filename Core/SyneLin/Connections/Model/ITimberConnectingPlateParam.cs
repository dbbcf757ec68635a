namespace SyneLin.Connections.Model
{
  /// <summary>
  /// The parameters of a timber connecting plate operation.
  /// </summary>
  public interface ITimberConnectingPlateParam
  {
    TimberConnectingPlateType PlateType { get; }
  }
}
