using WM = System.Windows.Media.Media3D;

namespace SyneLin.Connections.Model
{
  /// <summary>
  /// A side of a plate, by the outward direction of its edge in global coordinates.
  /// </summary>
  public class PlateSide
  {
    private readonly WM.Vector3D direction;

    public PlateSide(WM.Vector3D direction)
    {
      this.direction = direction;
    }

    public WM.Vector3D Graph2dGetExternalDirectorInWCS() => direction;
  }
}
