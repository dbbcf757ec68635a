using System.Collections.Generic;
using System.Windows.Media;

namespace CI.GraphicModel
{
  /// <summary>
  /// What the renderer draws for an item: its parts, the item it stands for and its state on the screen.
  /// </summary>
  public interface IDrawEntity
  {
    object DataElement { get; set; }

    List<IDrawEntity> Entities { get; }

    bool EntitySelected { get; set; }

    bool EntitySelectable { get; set; }

    bool Visible { get; set; }

    bool CanFlick { get; set; }

    float LineWeight { get; set; }

    Color Color3DMode { get; set; }

    /// <summary>
    /// Puts back the entity's own colour in place of the one Color3DMode gave.
    /// </summary>
    void MakeEntityColorMode();

    void Add(IDrawEntity entity);
  }
}
