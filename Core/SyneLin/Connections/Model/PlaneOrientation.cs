using CI.Geometry3D;

namespace SyneLin.Connections.Model
{
  /// <summary>
  /// A plate's orientation: its outline with the plane it lies in and its box in the plate's own
  /// system (y across, z up the plate, x through its thickness, as the plate outline checks read it).
  /// </summary>
  public class PlaneOrientation
  {
    public PlaneOrientation(IPlate plate)
    {
      Outline = new OrientedOutline(plate);
    }

    public OrientedOutline Outline { get; }
  }
}
