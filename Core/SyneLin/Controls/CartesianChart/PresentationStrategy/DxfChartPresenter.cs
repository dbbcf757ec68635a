using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Controls;
using CI.Common.Models;
using SyneLin.Controls.CartesianChart.Model;

namespace SyneLin.Controls.CartesianChart.PresentationStrategy
{
  /// <summary>
  /// Draws a chart into a DXF drawing (ASCII, entities only) in the chart's own coordinates: each series as
  /// lines through its points, line annotations across the chart's range, point annotations as a point
  /// and its text, the axes along the range's edges with their titles, the title and the legend's captions.
  /// The range is that of the series' points; an axis whose style gives a non-zero limit takes it.
  /// </summary>
  public class DxfChartPresenter : ChartPresenterStrategy
  {
    private readonly StringBuilder entities = new StringBuilder();

    /// <summary>
    /// A drawing to save has no view.
    /// </summary>
    public override Control GetViewport()
    {
      return null;
    }

    public override void CreateChart(ICartesianChartModel model)
    {
      myModel = model;
      entities.Clear();
      var series = model.Elements.OfType<CartesianChartModel.Series>().ToList();
      var points = series.Where(s => s.Nodes != null).SelectMany(s => s.Nodes).Where(p => p != null).ToList();
      double xMin = points.Count > 0 ? points.Min(p => p.X) : 0, xMax = points.Count > 0 ? points.Max(p => p.X) : 1;
      double yMin = points.Count > 0 ? points.Min(p => p.Y) : 0, yMax = points.Count > 0 ? points.Max(p => p.Y) : 1;
      foreach (var axis in model.Elements.OfType<CartesianChartModel.Axis>().Where(a => a.Style != null))
      {
        bool isX = axis.AxisIndentification == CartesianChartModel.Axis.AxisIdent.XBottom || axis.AxisIndentification == CartesianChartModel.Axis.AxisIdent.XTop;
        if (!CI.Extension.IsZero(axis.Style.MinValue))
        {
          if (isX) xMin = axis.Style.MinValue; else yMin = axis.Style.MinValue;
        }

        if (!CI.Extension.IsZero(axis.Style.MaxValue))
        {
          if (isX) xMax = axis.Style.MaxValue; else yMax = axis.Style.MaxValue;
        }
      }

      double size = Math.Max(xMax - xMin, yMax - yMin);
      double h = size > 0 ? size / 40 : 1;
      foreach (var element in model.Elements)
      {
        switch (element)
        {
          case CartesianChartModel.Series s when s.Nodes != null:
            IChartPoint last = null;
            foreach (var p in s.Nodes.Where(p => p != null))
            {
              if (last != null)
              {
                Line(last.X, last.Y, p.X, p.Y);
              }

              last = p;
            }

            break;
          case CartesianChartModel.Annotation a:
            Annotation(a, xMin, xMax, yMin, yMax, h);
            break;
          case CartesianChartModel.Axis axis:
            switch (axis.AxisIndentification)
            {
              case CartesianChartModel.Axis.AxisIdent.XBottom:
                Line(xMin, yMin, xMax, yMin);
                Text((xMin + xMax) / 2, yMin - 2 * h, h, axis.Title);
                break;
              case CartesianChartModel.Axis.AxisIdent.XTop:
                Line(xMin, yMax, xMax, yMax);
                Text((xMin + xMax) / 2, yMax + h, h, axis.Title);
                break;
              case CartesianChartModel.Axis.AxisIdent.YLeft:
                Line(xMin, yMin, xMin, yMax);
                Text(xMin - 2 * h, (yMin + yMax) / 2, h, axis.Title);
                break;
              default:
                Line(xMax, yMin, xMax, yMax);
                Text(xMax + h, (yMin + yMax) / 2, h, axis.Title);
                break;
            }

            break;
          case CartesianChartModel.ChartTitle title:
            bool top = title.Style == null || title.Style.Position == TitleSetting.TitlePosition.Top;
            Text(xMin, top ? yMax + 3 * h : yMin - 4 * h, h, title.Title);
            break;
          case CartesianChartModel.Legend _:
            for (int i = 0; i < series.Count; i++)
            {
              Text(xMax + 3 * h, yMax - i * 1.5 * h, h, series[i].LegendCaption);
            }

            break;
        }
      }
    }

    private void Annotation(CartesianChartModel.Annotation a, double xMin, double xMax, double yMin, double yMax, double h)
    {
      if (a.Style is LineAnnotationSetting line)
      {
        if (line.Orientation == Orientation.Horizontal)
        {
          Line(xMin, a.Yvalue, xMax, a.Yvalue);
          Text(xMin, a.Yvalue + h / 2, h, a.Text);
        }
        else
        {
          Line(a.Xvalue, yMin, a.Xvalue, yMax);
          Text(a.Xvalue + h / 2, yMax - h, h, a.Text);
        }
      }
      else
      {
        Entity("POINT", (10, a.Xvalue), (20, a.Yvalue), (30, 0.0));
        Text(a.Xvalue + h / 2, a.Yvalue + h / 2, h, a.Text);
      }
    }

    /// <summary>
    /// Writes the drawing made by <see cref="CreateChart"/> to a DXF file.
    /// </summary>
    public void Save(string filePath)
    {
      File.WriteAllText(filePath, "0\nSECTION\n2\nENTITIES\n" + entities + "0\nENDSEC\n0\nEOF\n");
    }

    private void Line(double x1, double y1, double x2, double y2)
    {
      Entity("LINE", (10, x1), (20, y1), (30, 0.0), (11, x2), (21, y2), (31, 0.0));
    }

    private void Text(double x, double y, double height, string text)
    {
      if (!string.IsNullOrEmpty(text))
      {
        Entity("TEXT", (10, x), (20, y), (30, 0.0), (40, height));
        entities.Append("1\n").Append(text.Replace('\n', ' ')).Append('\n');
      }
    }

    private void Entity(string type, params (int Code, double Value)[] values)
    {
      entities.Append("0\n").Append(type).Append("\n8\n0\n");
      foreach (var (code, value) in values)
      {
        entities.Append(code).Append('\n').Append(value.ToString("R", CultureInfo.InvariantCulture)).Append('\n');
      }
    }
  }
}
