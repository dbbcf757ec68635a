namespace SyneLin.Connections.Model
{
  /// <summary>
  /// The parameters of a solid (negative volume) operation: the member it belongs to and the part
  /// it cuts.
  /// </summary>
  public interface ISolidParam
  {
    IConnectedBeam GetConnectedBeam();

    IConnectionPart GetBodyToIntersect();
  }
}
