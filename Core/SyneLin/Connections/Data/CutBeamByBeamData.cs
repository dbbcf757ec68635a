namespace SyneLin.Connections.Data
{
  /// <summary>
  /// The stored data of the connection library's CutBeamByBeam operation.
  /// </summary>
  public class CutBeamByBeamData : ConnectionCmdData
  {
  }
}
