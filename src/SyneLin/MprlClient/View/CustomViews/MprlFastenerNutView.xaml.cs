using System.Windows.Controls;

namespace SyneLin.MprlClient.View.CustomViews;

/// <summary>
/// Interaction logic for MprlFastenerNutView.xaml
/// </summary>
public partial class MprlFastenerNutView : UserControl
{
    /// <summary>
    /// Builds the nut panel from its XAML.
    /// </summary>
    public MprlFastenerNutView()
    {
        InitializeComponent();
    }
}
