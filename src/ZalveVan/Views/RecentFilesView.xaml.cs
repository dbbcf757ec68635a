using System.Windows.Controls;

namespace ZalveVan.Views;

/// <summary>
/// Interaction logic for RecentFilesView.xaml
/// </summary>
public partial class RecentFilesView : UserControl
{
    public RecentFilesView()
    {
        // Builds the tree from XAML; named elements are null before this.
        InitializeComponent();
    }
}
