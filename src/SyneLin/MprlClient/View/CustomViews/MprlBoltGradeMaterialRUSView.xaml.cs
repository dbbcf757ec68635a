using System.Windows.Controls;

namespace SyneLin.MprlClient.View.CustomViews;

/// <summary>
/// Panel for viewing an content of an bolt material item.
/// </summary>
public partial class MprlBoltGradeMaterialRUSView : UserControl
{
    /// <summary>
    /// Builds the RUS bolt grade panel from its XAML.
    /// </summary>
    public MprlBoltGradeMaterialRUSView()
    {
        InitializeComponent();
    }
}
