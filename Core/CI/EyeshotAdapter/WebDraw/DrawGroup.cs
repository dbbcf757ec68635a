using System.Collections.Generic;
using CI.GraphicModel;

namespace CI.EyeshotAdapter.WebDraw
{
  /// <summary>
  /// A group of the web viewer's drawing: the item it is picked as (none for a group that is
  /// never picked), its level, colour and draw entities.
  /// </summary>
  public class DrawGroup
  {
    public Selected Selected { get; set; }

    public int Level { get; set; }

    public SingleColor Color { get; set; }

    public List<IDrawEntity> Entities { get; } = new List<IDrawEntity>();
  }
}
