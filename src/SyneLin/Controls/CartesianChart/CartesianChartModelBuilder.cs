/*
 * Collects chart elements into one CartesianChartModel. Each Add method wraps its arguments in a
 * new series, annotation, title, axis or legend element and appends it to the model's Elements in
 * call order. Nothing is checked or deduplicated. Model returns the same instance, so Add calls
 * made after reading it still change what the reader holds.
 */
namespace SyneLin.Controls.CartesianChart
{
  using CI.Common.Models;
  using SyneLin.Controls.CartesianChart.Model;
  using System.Collections.Generic;
  using System.Windows;

  /// <summary>
  /// Helper class for building <see cref="CartesianChartModel"/>.
  /// </summary>
  public class CartesianChartModelBuilder
  {
    /// <summary>
    /// Created once per builder; every Add call appends to it.
    /// </summary>
    private CartesianChartModel model = new CartesianChartModel();

    /// <summary>
    /// Adds <see cref="CartesianChartModel.Series"/> into model.
    /// </summary>
    public void AddSplineSeries(IEnumerable<IChartPoint> series, SeriesSetting style, string Title)
    {
      // The CSV export reads these Nodes as XYChartPoint values and writes LegendCaption as the
      // name line of the series block.
      var res = new CartesianChartModel.Series()
      {
        LegendCaption = Title,
        Nodes = series,
        Style = style
      };

      this.model.Elements.Add(res);
    }

    /// <summary>
    /// Adds horizontal line annotation into model.
    /// </summary>
    public void AddHorizontalLineAnnotation(string text, double yCoordinate, AnnotationSetting style)
    {
      // Only Yvalue is set here; the vertical variant sets only Xvalue and the point variant sets
      // both.
      var res = new CartesianChartModel.Annotation()
      {
        Text = text,
        Yvalue = yCoordinate,
        Style = style
      };

      this.model.Elements.Add(res);
    }

    /// <summary>
    /// Adds vertical line annotation into model.
    /// </summary>
    public void AddVerticalLineAnnotation(string text, double xCoordinate, AnnotationSetting style)
    {
      var res = new CartesianChartModel.Annotation()
      {
        Text = text,
        Xvalue = xCoordinate,
        Style = style
      };

      this.model.Elements.Add(res);
    }

    /// <summary>
    /// Adds point annotation into model.
    /// </summary>
    public void AddPointAnnotation(string text, double xCoordinate, double yCoordinate, AnnotationSetting style)
    {
      var res = new CartesianChartModel.Annotation()
      {
        Text = text,
        Xvalue = xCoordinate,
        Yvalue = yCoordinate,
        Style = style,
      };

      this.model.Elements.Add(res);
    }

    /// <summary>
    /// Adds <see cref="CartesianChartModel.ChartTitle"/> into model.
    /// </summary>
    public void AddChartTitle(string text, TitleSetting style)
    {
      var res = new CartesianChartModel.ChartTitle()
      {
        Title = text,
        Style = style
      };

      this.model.Elements.Add(res);
    }

    /// <summary>
    /// Add <see cref="CartesianChartModel.Axis"/> into model.
    /// </summary>
    public void AddXAxis(string text, AxisSetting style, VerticalAlignment alignment, bool showLabels = true)
    {
      // Bottom maps to XBottom, and every other alignment, including Center and Stretch, maps to
      // XTop. The CSV export uses the first X axis added, so adding order matters when several
      // exist.
      var res = new CartesianChartModel.Axis()
      {
        Title = text,
        AxisIndentification = alignment == VerticalAlignment.Bottom ? CartesianChartModel.Axis.AxisIdent.XBottom : CartesianChartModel.Axis.AxisIdent.XTop,
        Style = style,
        ShowLabels = showLabels
      };

      this.model.Elements.Add(res);
    }

    /// <summary>
    /// Add <see cref="CartesianChartModel.Axis"/> into model.
    /// </summary>
    public void AddYAxis(string text, AxisSetting style, HorizontalAlignment alignment, bool showLabels = true)
    {
      // Left maps to YLeft and every other alignment maps to YRight; as with X axes, the CSV
      // export takes the first one added.
      var res = new CartesianChartModel.Axis()
      {
        Title = text,
        AxisIndentification = alignment == HorizontalAlignment.Left ? CartesianChartModel.Axis.AxisIdent.YLeft : CartesianChartModel.Axis.AxisIdent.YRight,
        Style = style,
        ShowLabels = showLabels
      };

      this.model.Elements.Add(res);
    }

    /// <summary>
    /// Add <see cref="CartesianChartModel.Legend"/> into model.
    /// </summary>
    public void AddLegend()
    {
      // The legend carries no settings; calling this twice appends two legend elements.
      var res = new CartesianChartModel.Legend();

      this.model.Elements.Add(res);
    }

    public CartesianChartModel Model => this.model;
  }
}
