using System.Collections.Generic;

namespace CI.GraphicModel
{
  /// <summary>
  /// Stand-in for the 3D renderer's viewport (the renderer is not here): it keeps the scenes shown
  /// in it and draws nothing.
  /// </summary>
  public class Viewport : IViewport
  {
    public IList<IScene3D> Scenes { get; } = new List<IScene3D>();

    public void Invalidate()
    {
    }

    public void RefreshScene()
    {
    }

    public void ZoomFit(IList<IDrawEntity> entities, bool animate)
    {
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
