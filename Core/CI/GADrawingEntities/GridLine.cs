using System.Windows.Media;
using CI.Geometry3D;

namespace CI.GADrawingEntities
{
  /// <summary>
  /// A line of a grid: its geometry, its label and how it is drawn.
  /// </summary>
  public class GridLine
  {
    public IPolyLine3D GridGeometry { get; set; }

    public GridLineType TypeOfGridLine { get; set; }

    public string Label { get; set; }

    public LabelPosition Position { get; set; }

    public float LineThickness { get; set; }

    public Color GridLineColor { get; set; }
  }
}
