using System.Windows.Controls;

namespace SyneLin.MprlClient.View.CustomViews;

/// <summary>
/// Interaction logic for MprlConcreteMaterialSIAView.xaml
/// </summary>
public partial class MprlConcreteMaterialSIAView : UserControl
{
    /// <summary>
    /// Builds the SIA concrete panel from its XAML.
    /// </summary>
    public MprlConcreteMaterialSIAView()
    {
        InitializeComponent();
    }
}
