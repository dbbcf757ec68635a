using System.Windows.Controls;

namespace SyneLin.MprlClient.View.CustomViews;

/// <summary>
/// Panel for viewing an content of an bolt material item.
/// </summary>
public partial class MprlBoltGradeMaterialHKGView : UserControl
{
    /// <summary>
    /// Builds the HKG bolt grade panel from its XAML.
    /// </summary>
    public MprlBoltGradeMaterialHKGView()
    {
        InitializeComponent();
    }
}
