using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.ChartView;

namespace SyneLin.Controls.CartesianChart.PresentationStrategy.ChartElements
{
  /// <summary>
  /// The viewport of <see cref="RadChartViewPresenter"/>: the chart with its two titles and its legend, and the
  /// label templates of the line annotations ("AnnotationTemplate", "AnnotationTemplateTransparent").
  /// </summary>
  public class RadChartViewCtrl : UserControl
  {
    public RadChartViewCtrl()
    {
      Chart = new RadCartesianChart { HorizontalAxis = new LinearAxis(), VerticalAxis = new LinearAxis() };
      Chart.Resources["AnnotationTemplate"] = LabelTemplate(Brushes.White);
      Chart.Resources["AnnotationTemplateTransparent"] = LabelTemplate(Brushes.Transparent);
      var panel = new DockPanel();
      DockPanel.SetDock(TopChartTitle, Dock.Top);
      DockPanel.SetDock(BottomChartTitle, Dock.Bottom);
      DockPanel.SetDock(LegendContent, Dock.Right);
      panel.Children.Add(TopChartTitle);
      panel.Children.Add(BottomChartTitle);
      panel.Children.Add(LegendContent);
      panel.Children.Add(Chart);
      Content = panel;
    }

    public RadCartesianChart Chart { get; }

    public CartesianAxis HorizontalAxis => Chart.HorizontalAxis;

    public CartesianAxis VerticalAxis => Chart.VerticalAxis;

    public TextBlock TopChartTitle { get; } = new TextBlock { HorizontalAlignment = HorizontalAlignment.Center };

    public TextBlock BottomChartTitle { get; } = new TextBlock { HorizontalAlignment = HorizontalAlignment.Center, Visibility = Visibility.Collapsed };

    public ContentControl LegendContent { get; } = new ContentControl();

    private static DataTemplate LabelTemplate(Brush background)
    {
      var text = new FrameworkElementFactory(typeof(TextBlock));
      text.SetBinding(TextBlock.TextProperty, new Binding());
      text.SetValue(TextBlock.BackgroundProperty, background);
      return new DataTemplate { VisualTree = text };
    }
  }
}
