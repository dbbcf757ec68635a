using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;

namespace Pelvilor.Purlins.Views
{
    /// <summary>
    /// The same-span options dialog's content, built in code; its data
    /// context is a SameSpanSettingsViewModel: one row per setting its ToSettings reads, with the
    /// yield strength and the overlap percentages the dialog's caller takes back.
    /// </summary>
    public class SameSpanOptionsView : UserControl
    {
        public SameSpanOptionsView()
        {
            var panel = new StackPanel();
            foreach (var name in new[] { "Distorsion", "SimpleButtBeam", "CalculateTransversalForces", "Condition_ForSP", "CustomMcrCoef", "IncreaseMoment2ndOrder", "IsEta", "ExportIntoXLS" })
            {
                var check = new CheckBox { Content = name };
                check.SetBinding(ToggleButton.IsCheckedProperty, new Binding(name));
                panel.Children.Add(check);
            }
            AddComboBox(panel, "StiffForDefl", "StiffnessesForDefl");
            AddComboBox(panel, "Material", "Materials");
            foreach (var name in new[] { "YieldStrength", "C1e", "C2e", "C3e", "C1i", "C2i", "C3i", "AlphaZg", "BkPw1", "BkWe", "BkWi", "Kw", "Psie", "Psii",
                "CompressedFlangeCoeff", "IncreaseDefl2ndOrderCoeff", "NegativeDeflectionMomentRatioSS", "NormalForceAeffCriterium", "ZeroMomentLimitPositionSS",
                "SlendernessLimLowerButt", "SlendernessLimLowerSleeved", "SlendernessLimLowerHeb", "SlendernessLimLowerSelsalix", "SlendernessLimUpperButt",
                "RoofAngleMin", "RoofAngleMax", "SelsalixPercentageBaseText", "SelsalixPercentageThdText", "SelsalixPercentage2ndOrderText" })
                AddTextBox(panel, name);
            Content = new ScrollViewer { Content = panel };
        }

        internal static void AddTextBox(Panel panel, string name)
        {
            var box = new TextBox();
            box.SetBinding(TextBox.TextProperty, new Binding(name));
            panel.Children.Add(new DockPanel { Children = { new TextBlock { Text = name, Width = 220 }, box } });
        }

        internal static void AddComboBox(Panel panel, string name, string items)
        {
            var combo = new ComboBox { DisplayMemberPath = "DisplayValue", SelectedValuePath = "Value" };
            combo.SetBinding(ItemsControl.ItemsSourceProperty, new Binding(items));
            combo.SetBinding(Selector.SelectedValueProperty, new Binding(name));
            panel.Children.Add(new DockPanel { Children = { new TextBlock { Text = name, Width = 220 }, combo } });
        }
    }
}
