using System.Windows.Controls;

namespace SyneLin.MprlClient.View.CustomViews;

/// <summary>
/// Interaction logic for MprlFastenerBoltAssemblyView.xaml
/// </summary>
public partial class MprlFastenerBoltAssemblyView : UserControl
{
    /// <summary>
    /// Builds the bolt assembly panel from its XAML.
    /// </summary>
    public MprlFastenerBoltAssemblyView()
    {
        InitializeComponent();
    }
}
