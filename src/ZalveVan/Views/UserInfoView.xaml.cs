using System.Windows.Controls;

namespace ZalveVan.Views;

/// <summary>
/// Interaction logic for UserInfoView.xaml
/// </summary>
public partial class UserInfoView : UserControl
{
    public UserInfoView()
    {
        // Builds the XAML tree; named elements stay unset until this call.
        InitializeComponent();
    }
}
