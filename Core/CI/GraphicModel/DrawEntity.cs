using System.Collections.Generic;
using System.Windows.Media;

namespace CI.GraphicModel
{
  /// <summary>
  /// Stand-in for the 3D renderer's draw entity (the renderer is not here): it keeps the item it
  /// stands for, its parts and its state, and draws nothing.
  /// </summary>
  public class DrawEntity : IDrawEntity
  {
    // Kept boxed, so that the entity loads where no WPF colour type does.
    private object color3DMode;

    public object DataElement { get; set; }

    public List<IDrawEntity> Entities { get; } = new List<IDrawEntity>();

    public bool EntitySelected { get; set; }

    public bool EntitySelectable { get; set; } = true;

    public bool Visible { get; set; } = true;

    public bool CanFlick { get; set; }

    public float LineWeight { get; set; } = 1;

    public Color Color3DMode
    {
      get { return (Color)color3DMode; }
      set { color3DMode = value; }
    }

    public void MakeEntityColorMode()
    {
      color3DMode = null;
    }

    public void Add(IDrawEntity entity)
    {
      if (entity != null)
      {
        Entities.Add(entity);
      }
    }
  }
}
