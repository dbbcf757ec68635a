using SyneLin.WsLibCssService.SceneDrw2D.Geometries2D;

namespace SyneLin.WsLibCssService.SceneDrw2D.Base
{
  /// <summary>
  /// The drawing of a reinforced section: its centre of gravity, where the section's axes stand.
  /// </summary>
  public class SceneDrw2D
  {
    public Point2D CenterOfGravity { get; set; } = new Point2D();
  }
}
