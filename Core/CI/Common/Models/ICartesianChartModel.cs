using System.Collections.Generic;

namespace CI.Common.Models
{
  /// <summary>
  /// The data of a chart: its series, annotations, title, axes and legend, in the order they were added.
  /// </summary>
  public interface ICartesianChartModel
  {
    IList<IChartElement> Elements { get; }
  }
}
