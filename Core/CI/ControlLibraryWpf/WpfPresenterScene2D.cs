using CI.SceneDrw2D;

namespace CI.ControlLibraryWpf
{
  /// <summary>
  /// The presenter of a 2D scene in WPF (a renderer): it keeps the scene it is given and draws nothing of
  /// the Scene2D's items; its status tells which coordinate marks it shows.
  /// </summary>
  public class WpfPresenterScene2D
  {
    public enum StatusCoordShape
    {
      None
    }

    public Scene2D Scene { get; set; }

    /// <summary>
    /// A text laid over the scene (the program's edition, as a beta, trial or student version).
    /// </summary>
    public string WaterMark { get; set; }

    /// <summary>
    /// Fits the view to the whole scene, with the margin given; nothing is drawn, so nothing moves.
    /// </summary>
    public void ZoomAll(int margin)
    {
    }
  }
}
