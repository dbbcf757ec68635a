using System.Windows.Controls;

namespace SyneLin.Controls.CartesianChart.Model
{
  /// <summary>
  /// A line across the chart: horizontal at the annotation's Y, vertical at its X.
  /// </summary>
  public class LineAnnotationSetting : AnnotationSetting
  {
    public Orientation Orientation { get; set; }

    public double StrokeThickness { get; set; }
  }
}
