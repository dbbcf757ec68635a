namespace SyneLin.Connections.Model
{
  /// <summary>
  /// A plate made as a rectangle (a stiffener's plate before it is given its outline).
  /// </summary>
  public class RctPlate : Plate
  {
  }
}
