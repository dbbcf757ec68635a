using System.Windows.Controls;

namespace Pelvilor.ClimaLoads.Views.Snow
{
    /// <summary>
    /// View of the bay-positions settings dialog of the snow module, in its plainest form: the two
    /// drift-height factors of its ReCalaculateBayPossitionsViewModel, each in a bound text box.
    /// </summary>
    public class CalaculateBayPossitions : UserControl
    {
        public CalaculateBayPossitions()
        {
            StackPanel panel = new StackPanel();
            foreach (string name in new[] { "Drifts_h_1_Factor", "Drifts_h2_Factor" })
            {
                TextBox box = new TextBox();
                box.SetBinding(TextBox.TextProperty, name);
                panel.Children.Add(new Label { Content = name });
                panel.Children.Add(box);
            }
            Content = panel;
        }
    }
}
