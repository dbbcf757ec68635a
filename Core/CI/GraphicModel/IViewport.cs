using System.Collections.Generic;

namespace CI.GraphicModel
{
  /// <summary>
  /// The view a scene is drawn in.
  /// </summary>
  public interface IViewport
  {
    void Invalidate();

    void RefreshScene();

    void ZoomFit(IList<IDrawEntity> entities, bool animate);

    void ShowScene(IScene3D scene);

    void HideScene(IScene3D scene);

    void Clear();

    /// <summary>Takes the scene into the view.</summary>
    void Add(IScene3D scene);
  }
}
