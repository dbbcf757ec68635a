using System.Windows.Controls;

namespace SyneLin.MprlClient.View.CustomViews;

/// <summary>
/// Panel for viewing an content of an bolt material item.
/// </summary>
public partial class MprlBoltGradeMaterialView : UserControl
{
    /// <summary>
    /// Builds the general bolt grade panel from its XAML.
    /// </summary>
    public MprlBoltGradeMaterialView()
    {
        InitializeComponent();
    }
}
