using System.Windows.Controls;

namespace SyneLin.MprlClient.View.CustomViews;

/// <summary>
/// Interaction logic for MprlConcreteMaterialRUSView.xaml
/// </summary>
public partial class MprlConcreteMaterialRUSView : UserControl
{
    /// <summary>
    /// Builds the RUS concrete panel from its XAML.
    /// </summary>
    public MprlConcreteMaterialRUSView()
    {
        InitializeComponent();
    }
}
