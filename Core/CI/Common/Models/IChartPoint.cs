namespace CI.Common.Models
{
  /// <summary>
  /// A point of a chart series, bound by the property names X and Y.
  /// </summary>
  public interface IChartPoint
  {
    double X { get; }

    double Y { get; }
  }
}
