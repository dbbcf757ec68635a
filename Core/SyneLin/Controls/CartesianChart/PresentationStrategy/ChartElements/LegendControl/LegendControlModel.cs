using System;
using System.Collections.Generic;
using System.Windows.Media;

namespace SyneLin.Controls.CartesianChart.PresentationStrategy.ChartElements.LegendControl
{
  /// <summary>
  /// The legend's items: each series' caption and brush.
  /// </summary>
  public class LegendControlModel
  {
    public List<Tuple<string, Brush>> LegendItems { get; } = new List<Tuple<string, Brush>>();
  }
}
