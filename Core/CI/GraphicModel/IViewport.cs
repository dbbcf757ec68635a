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

    ViewType TypeOfView { get; set; }

    CameraProjection CameraProjectionType { get; set; }

    ViewActionMode ViewActionMode { get; set; }

    void ZoomFit(IList<IDrawEntity> entities, bool animate);

    /// <summary>Fits the view to all that it shows.</summary>
    void ZoomFit();

    System.Drawing.Bitmap RenderToBitmap(int width, int height);

    void ShowScene(IScene3D scene);

    void HideScene(IScene3D scene);

    void Clear();

    /// <summary>Takes the scene into the view.</summary>
    void Add(IScene3D scene);
  }
}
