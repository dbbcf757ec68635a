using System.Windows.Controls;

namespace SyneLin.MprlClient.View.CustomViews;

/// <summary>
/// Interaction logic for MprlFastenerBoltView.xaml
/// </summary>
public partial class MprlFastenerBoltView : UserControl
{
    /// <summary>
    /// Builds the bolt panel from its XAML.
    /// </summary>
    public MprlFastenerBoltView()
    {
        InitializeComponent();
    }
}
