using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;

namespace Pelvilor.Purlins.Views
{
    /// <summary>
    /// The markup of EavesOptionsView in code (there is no EavesOptionsView.xaml): one
    /// row per option of the eaves settings model the dialog edits.
    /// </summary>
    public partial class EavesOptionsView
    {
        private void InitializeComponent()
        {
            var panel = new StackPanel();
            foreach (var name in new[] { "Distorsion", "SimpleButtBeam" })
            {
                var check = new CheckBox { Content = name };
                check.SetBinding(CheckBox.IsCheckedProperty, new Binding(name));
                panel.Children.Add(check);
            }
            var stiffness = new ComboBox { DisplayMemberPath = "DisplayValue", SelectedValuePath = "Value" };
            stiffness.SetBinding(ItemsControl.ItemsSourceProperty, new Binding("StiffnessesForDefl"));
            stiffness.SetBinding(Selector.SelectedValueProperty, new Binding("StiffForDefl"));
            panel.Children.Add(stiffness);
            foreach (var name in new[] { "C1", "C2", "C3", "AlphaZg" })
            {
                var box = new TextBox();
                box.SetBinding(TextBox.TextProperty, new Binding(name));
                panel.Children.Add(new DockPanel { Children = { new TextBlock { Text = name, Width = 80 }, box } });
            }
            Content = panel;
        }
    }
}
