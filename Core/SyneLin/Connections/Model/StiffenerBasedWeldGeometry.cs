namespace SyneLin.Connections.Model
{
  /// <summary>
  /// The geometry of a weld that joins a stiffener to a plate of its member.
  /// </summary>
  public class StiffenerBasedWeldGeometry : WeldGeometry
  {
    public static StiffenerBasedWeldGeometry Create() => new StiffenerBasedWeldGeometry();
  }
}
