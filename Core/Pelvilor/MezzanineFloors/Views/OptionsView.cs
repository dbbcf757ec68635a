using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using Pelvilor.Common.Converters;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Purlins;

namespace Pelvilor.MezzanineFloors.Views
{
    /// <summary>
    /// The mezzanine floor's calculation settings (no XAML of it is in the project): one row per
    /// setting of the options' data, a check box for a switch or a checked condition, a text box for a
    /// number and a list for the stiffness the deflection takes.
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

            // The checked conditions of the beams and of the girder, one check box a condition.
            foreach (var name in new[] { "CheckedConditionsBeam", "CheckedConditionsGirder" })
            {
                foreach (var condition in new[] { CheckedCond.C1, CheckedCond.C2, CheckedCond.C3, CheckedCond.C1_0Struct })
                {
                    var box = new CheckBox { Content = name + " " + condition, Margin = new Thickness(6, 4, 2, 2) };
                    box.SetBinding(CheckBox.IsCheckedProperty, new Binding("Data." + name) { Mode = BindingMode.TwoWay, Converter = new FlagsEnumToBooleanValueConverter(), ConverterParameter = condition });
                    panel.Children.Add(box);
                }
            }

            var stiffness = new ComboBox { ItemsSource = Enum.GetValues(typeof(StiffnessesType)) };
            stiffness.SetBinding(Selector.SelectedItemProperty, new Binding("Data.StiffForDefl") { Mode = BindingMode.TwoWay });
            var stiffnessRow = new DockPanel { Margin = new Thickness(2) };
            stiffnessRow.Children.Add(new Label { Content = "StiffForDefl", Width = 200 });
            stiffnessRow.Children.Add(stiffness);
            panel.Children.Add(stiffnessRow);

            Content = panel;
        }
    }
}
