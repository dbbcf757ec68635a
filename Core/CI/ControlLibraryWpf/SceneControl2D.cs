using System.Windows.Controls;
using CI.SceneDrw2D;

namespace CI.ControlLibraryWpf
{
  /// <summary>
  /// The control that shows a 2D scene through its presenter.
  /// </summary>
  public class SceneControl2D : Control
  {
    public WpfPresenterScene2D PresenterScene { get; } = new WpfPresenterScene2D();

    public void UpdateScene(Scene2D scene, bool zoomAll)
    {
      PresenterScene.Scene = scene;
      if (zoomAll)
      {
        PresenterScene.ZoomAll(0);
      }
    }
  }
}
