/*
 * Base for chart presenters: subclasses supply the viewport control and build the chart from a
 * model, keeping it in myModel for Model.
 */
namespace SyneLin.Controls.CartesianChart.PresentationStrategy
{
  using CI.Common.Models;
  using System.Windows.Controls;
  public abstract class ChartPresenterStrategy
  {
    protected ICartesianChartModel myModel;
    public abstract Control GetViewport();
    public abstract void CreateChart(ICartesianChartModel model);

    public ICartesianChartModel Model => this.myModel;
  }
}
