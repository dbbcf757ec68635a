using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace Pelvilor.MezzanineFloors.Views
{
    /// <summary>
    /// The mezzanine floor's calculation settings (no XAML of it is in the project): one row per
    /// setting of the options' data, a check box for a switch and a text box for a number.
    /// </summary>
    public class OptionsView : UserControl
    {
        private static readonly string[] Numbers = { "Ss", "ConnMeshMaxSize", "ConnWithNotchMeshMaxSize", "C1", "C2", "C3", "Km", "KmTh", "Kcp", "KcpTh", "GirderLoadPosition", "FloorBeamLengthOffset" };
        private static readonly string[] Switches = { "UseSimpleMy", "IsGirderLoadPositionWeb", "DistorsionBeamA", "DistorsionBeamB", "DistorsionGirder" };

        public OptionsView()
        {
            var panel = new StackPanel { Margin = new Thickness(8) };
            foreach (var name in Numbers)
            {
                var row = new DockPanel { Margin = new Thickness(2) };
                row.Children.Add(new Label { Content = name, Width = 200 });
                var box = new TextBox();
                box.SetBinding(TextBox.TextProperty, new Binding("Data." + name) { Mode = BindingMode.TwoWay });
                row.Children.Add(box);
                panel.Children.Add(row);
            }

            foreach (var name in Switches)
            {
                var box = new CheckBox { Content = name, Margin = new Thickness(6, 4, 2, 2) };
                box.SetBinding(CheckBox.IsCheckedProperty, new Binding("Data." + name) { Mode = BindingMode.TwoWay });
                panel.Children.Add(box);
            }

            Content = panel;
        }
    }
}
