using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;

namespace Pelvilor.Purlins.Views.Cantilever
{
    /// <summary>
    /// The cantilever options dialog's content, built in code; its data
    /// context is a CantileverSettingsViewModel: one row per setting its settings read.
    /// </summary>
    public class CantileverOptionsView : UserControl
    {
        public CantileverOptionsView()
        {
            var panel = new StackPanel();
            foreach (var name in new[] { "Distorsion", "CalculateTransversalForces", "CantileverTorsion", "Condition_ForSP", "CustomMcrCoef", "IncreaseMoment2ndOrder", "IsEta", "ManualInputKzKw", "ExportIntoXLS" })
            {
                var check = new CheckBox { Content = name };
                check.SetBinding(ToggleButton.IsCheckedProperty, new Binding(name));
                panel.Children.Add(check);
            }
            SameSpanOptionsView.AddComboBox(panel, "StiffForDefl", "StiffnessesForDefl");
            foreach (var name in new[] { "Fy", "GammaM1", "Kz", "Kw", "C1e", "C2e", "C3e", "C1i", "C2i", "C3i", "C1c", "C2c", "C3c", "AlphaZg", "BkPw1", "BkWe", "BkWi", "Psie", "Psii",
                "CantileverLengthLimitRatio", "NearSupportPosition", "RotationRigidity", "CompressedFlangeCoeff", "IncreaseDefl2ndOrderCoeff", "NegativeDeflectionMomentRatio",
                "NegativeDeflectionMomentRatioSS", "NormalForceAeffCriterium", "ZeroMomentLimitPosition", "ZeroMomentLimitPositionSS", "NetlapMin", "NetlapMax",
                "SlendernessLimLowerButt", "SlendernessLimLowerSleeved", "SlendernessLimLowerHeb", "SlendernessLimLowerSelsalix", "SlendernessLimUpperButt", "RoofAngleMin", "RoofAngleMax" })
                SameSpanOptionsView.AddTextBox(panel, name);
            Content = new ScrollViewer { Content = panel };
        }
    }
}
