using System.Windows.Controls;
using System.Windows.Shapes;

namespace SyneLin.Controls.CartesianChart.PresentationStrategy.ChartElements.LegendControl
{
  /// <summary>
  /// The chart's legend: one line a series, its colour and its caption.
  /// </summary>
  public class LegendControl : UserControl
  {
    public LegendControl(LegendControlModel model)
    {
      var panel = new StackPanel();
      foreach (var item in model.LegendItems)
      {
        var line = new StackPanel { Orientation = Orientation.Horizontal };
        line.Children.Add(new Rectangle { Width = 16, Height = 3, Fill = item.Item2 });
        line.Children.Add(new TextBlock { Text = " " + item.Item1 });
        panel.Children.Add(line);
      }

      Content = panel;
    }
  }
}
