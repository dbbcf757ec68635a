using System.Collections.Generic;
using CI.Common.Models;

namespace SyneLin.Controls.CartesianChart.Model
{
  /// <summary>
  /// The chart data that <see cref="CartesianChartModelBuilder"/> fills and the presentation strategies draw.
  /// </summary>
  public class CartesianChartModel : ICartesianChartModel
  {
    public IList<IChartElement> Elements { get; } = new List<IChartElement>();

    public class Series : IChartElement
    {
      public string LegendCaption { get; set; }

      public IEnumerable<IChartPoint> Nodes { get; set; }

      public SeriesSetting Style { get; set; }
    }

    public class Annotation : IChartElement
    {
      public string Text { get; set; }

      public double Xvalue { get; set; }

      public double Yvalue { get; set; }

      public AnnotationSetting Style { get; set; }
    }

    public class ChartTitle : IChartElement
    {
      public string Title { get; set; }

      public TitleSetting Style { get; set; }
    }

    public class Axis : IChartElement
    {
      public enum AxisIdent
      {
        XBottom,
        XTop,
        YLeft,
        YRight
      }

      public string Title { get; set; }

      public AxisIdent AxisIndentification { get; set; }

      public AxisSetting Style { get; set; }

      public bool ShowLabels { get; set; }
    }

    public class Legend : IChartElement
    {
    }
  }
}
