using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Shapes;

namespace SyneLin.Controls.CartesianChart.PresentationStrategy.ChartElements
{
  /// <summary>
  /// A point annotation: its marker with the annotation's text (its DataContext's Text) above it.
  /// </summary>
  public class PASquareFlag : UserControl
  {
    public PASquareFlag() : this(false, false)
    {
    }

    protected PASquareFlag(bool labelBelow, bool circle)
    {
      var panel = new StackPanel();
      Shape marker = circle ? new Ellipse() : new Rectangle();
      marker.Width = marker.Height = 6;
      marker.Fill = Brushes.Black;
      var label = new TextBlock();
      label.SetBinding(TextBlock.TextProperty, new Binding("Text"));
      panel.Children.Add(labelBelow ? marker : label);
      panel.Children.Add(labelBelow ? label : marker);
      Content = panel;
    }
  }
}
