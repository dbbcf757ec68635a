namespace SyneLin.Connections.Model
{
  /// <summary>
  /// The parameters of an operation cutting one member by another.
  /// </summary>
  public interface ICutBeamParam
  {
    object Beam1 { get; }

    IConnectedBeam Beam2 { get; }
  }
}
