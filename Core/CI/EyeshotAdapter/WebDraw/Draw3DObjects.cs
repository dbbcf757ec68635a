using System.Linq;
using System.Windows.Media;
using CI.GraphicModel;

namespace CI.EyeshotAdapter.WebDraw
{
  /// <summary>
  /// Puts draw entities into the groups of the web viewer's drawing.
  /// </summary>
  public static class Draw3DObjects
  {
    /// <summary>
    /// Adds the entity to the group picked as the item (a group of its own when no item is given),
    /// made on the first entity of the item. A group without colour takes the one given, or the
    /// group colour given; the group's colour is given back. Faces and edges tell whether the
    /// entity is drawn filled and outlined (the stand-in renderer draws neither).
    /// </summary>
    public static void CreateGroupFromDrawEntity(Selected selected, int level, DrawData drawData, ref SingleColor groupColor, IDrawEntity drawEntity, Color color, bool faces, bool edges)
    {
      if (drawEntity == null)
      {
        return;
      }
      DrawGroup group = selected == null ? null : drawData.Groups.FirstOrDefault(g => g.Selected != null && g.Selected.Id == selected.Id && g.Selected.Type?.GetType() == selected.Type?.GetType());
      if (group == null)
      {
        group = new DrawGroup { Selected = selected, Level = level };
        drawData.Groups.Add(group);
      }
      group.Color ??= groupColor ?? new SingleColor(color);
      groupColor = group.Color;
      if (!group.Entities.Contains(drawEntity))
      {
        group.Entities.Add(drawEntity);
      }
    }
  }
}
