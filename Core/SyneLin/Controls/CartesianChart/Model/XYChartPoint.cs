using CI.Common.Models;

namespace SyneLin.Controls.CartesianChart.Model
{
  /// <summary>
  /// A point of a chart series.
  /// </summary>
  public class XYChartPoint : IChartPoint
  {
    public XYChartPoint(double x, double y)
    {
      X = x;
      Y = y;
    }

    public double X { get; set; }

    public double Y { get; set; }
  }
}
