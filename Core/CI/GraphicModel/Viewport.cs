using System.Collections.Generic;

namespace CI.GraphicModel
{
  /// <summary>
  /// Stand-in for the 3D renderer's viewport (the renderer is not here): it keeps the scenes shown
  /// in it and its view settings, draws nothing and renders a blank picture.
  /// </summary>
  public class Viewport : IViewport
  {
    public IList<IScene3D> Scenes { get; } = new List<IScene3D>();

    public ViewType TypeOfView { get; set; }

    public CameraProjection CameraProjectionType { get; set; }

    public ViewActionMode ViewActionMode { get; set; }

    public void Invalidate()
    {
    }

    public void RefreshScene()
    {
    }

    public void ZoomFit(IList<IDrawEntity> entities, bool animate)
    {
    }

    public void ZoomFit()
    {
    }

    public System.Drawing.Bitmap RenderToBitmap(int width, int height)
    {
      return new System.Drawing.Bitmap(width, height);
    }

    public void ShowScene(IScene3D scene)
    {
      if (!Scenes.Contains(scene))
      {
        Scenes.Add(scene);
      }
    }

    public void Add(IScene3D scene)
    {
      ShowScene(scene);
    }

    public void HideScene(IScene3D scene)
    {
      Scenes.Remove(scene);
    }

    public void Clear()
    {
      Scenes.Clear();
    }
  }
}
