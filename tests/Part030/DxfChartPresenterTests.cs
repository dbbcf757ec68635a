using System.Collections.Generic;
using System.IO;
using System.Linq;
using CI.Common.Models;
using SyneLin.Controls.CartesianChart;
using SyneLin.Controls.CartesianChart.Model;
using SyneLin.Controls.CartesianChart.PresentationStrategy;
using Xunit;

namespace ZalveVan.Tests.Part030
{
  public class DxfChartPresenterTests
  {
    /// <summary>The DXF export of the chart's context menu: the builder's model drawn in chart coordinates.</summary>
    [Fact]
    public void SeriesAndYAxisLimitAreDrawnInChartCoordinates()
    {
      var builder = new CartesianChartModelBuilder();
      builder.AddSplineSeries(new List<IChartPoint> { new XYChartPoint(0, 0), new XYChartPoint(2, 5), null, new XYChartPoint(4, 3) }, null, "M-phi");
      builder.Model.Elements.Add(new CartesianChartModel.Axis { AxisIndentification = CartesianChartModel.Axis.AxisIdent.YLeft, Title = "M", Style = new AxisSetting { MaxValue = 10 } });
      builder.AddLegend();

      var presenter = new DxfChartPresenter();
      presenter.CreateChart(builder.Model);
      string file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".dxf");
      try
      {
        presenter.Save(file);
        var codes = File.ReadAllLines(file);
        var lines = Enumerable.Range(0, codes.Length).Where(i => codes[i] == "LINE")
          .Select(i => string.Join(" ", codes.Skip(i + 3).Take(12).Where((_, k) => k % 2 == 1))).ToList();

        Assert.Equal(new[] { "0 0 0 2 5 0", "2 5 0 4 3 0", "0 0 0 0 10 0" }, lines);
        Assert.Contains("M-phi", codes);
        Assert.Equal("EOF", codes.Last());
        Assert.Same(builder.Model, presenter.Model);
      }
      finally
      {
        File.Delete(file);
      }
    }
  }
}
