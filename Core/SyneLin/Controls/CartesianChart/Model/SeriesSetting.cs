using System.Windows.Media;

namespace SyneLin.Controls.CartesianChart.Model
{
  /// <summary>
  /// How a series is drawn.
  /// </summary>
  public class SeriesSetting
  {
    public enum SeriesType
    {
      ScatterLine,
      ScatterSpline
    }

    public SeriesType TypeOfSeries { get; set; }

    public Brush StrokeBrush { get; set; }

    public double StrokeThickness { get; set; }
  }
}
