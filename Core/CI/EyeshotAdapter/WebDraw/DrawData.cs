using System.Collections.Generic;

namespace CI.EyeshotAdapter.WebDraw
{
  /// <summary>
  /// What the web viewer draws: the groups of draw entities, each shown, hidden and picked
  /// together.
  /// </summary>
  public class DrawData
  {
    public List<DrawGroup> Groups { get; } = new List<DrawGroup>();
  }
}
