using System.Windows.Controls;

namespace ZalveVan.Views;

/// <summary>
/// Interaction logic for ProjectsManagerRowDetailsView.xaml
/// </summary>
public partial class ProjectsManagerRowDetailsView : UserControl
{
    public ProjectsManagerRowDetailsView()
    {
        // Loads the XAML markup; named elements stay null until this runs.
        InitializeComponent();
    }
}
