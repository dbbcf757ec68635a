using System.Collections.Generic;
using System.Windows.Media;
using CI.DataModel;
using CI.GraphicModel;

namespace CI.GADrawingEntities
{
  /// <summary>
  /// A grid of lines along X and along Y, drawn in a colour and a line pattern.
  /// </summary>
  public class GridBlock : ModelItem
  {
    public List<GridLine> GridLinesAlongX { get; } = new List<GridLine>();

    public List<GridLine> GridLinesAlongY { get; } = new List<GridLine>();

    public Color GridColor { get; set; }

    public LinePattern LineStyle { get; set; }

    public double LabelSize { get; set; }

    public double LabelShift { get; set; }

    public bool IsShowDimension { get; set; }

    public bool EntitySelectable { get; set; }
  }
}
