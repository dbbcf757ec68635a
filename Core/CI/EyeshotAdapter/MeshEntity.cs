using CI.GraphicModel;
using CI.GraphicModel.GraphicEntities;
using System.Windows.Media;

namespace CI.EyeshotAdapter
{
  /// <summary>
  /// Stand-in for the 3D renderer's mesh entity (the renderer is not here): it keeps the surface
  /// it is loaded with, its colours and the draw entity it belongs to, and draws nothing.
  /// </summary>
  public class MeshEntity : DrawEntity, IEntity
  {
    public object Surface { get; private set; }

    public Color Color { get; set; }

    public Color EntityColor { get; set; }

    public object EntityData { get; set; }

    public bool Selectable { get; set; } = true;

    public void LoadSurfaceMesh(object surface)
    {
      Surface = surface;
    }
  }
}
