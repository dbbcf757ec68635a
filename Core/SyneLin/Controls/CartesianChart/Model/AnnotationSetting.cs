using System.Windows;
using System.Windows.Media;

namespace SyneLin.Controls.CartesianChart.Model
{
  /// <summary>
  /// How an annotation and its label are drawn; <see cref="LineAnnotationSetting"/> draws a line, any other a point.
  /// </summary>
  public class AnnotationSetting
  {
    public Brush AnnotationBrush { get; set; }

    public Brush LabelBackground { get; set; }

    public Brush LabelForeground { get; set; }

    public HorizontalAlignment LabelHorizontalAlignment { get; set; }

    public VerticalAlignment LabelVerticalAlignment { get; set; }
  }
}
