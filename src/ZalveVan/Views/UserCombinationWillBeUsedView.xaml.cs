using System.Windows.Controls;

namespace ZalveVan.Views;

/// <summary>
/// Interaction logic for UserCombinationWillBeUsedView.xaml
/// </summary>
public partial class UserCombinationWillBeUsedView : UserControl
{
    public UserCombinationWillBeUsedView()
    {
        // Loads the XAML markup; nothing from it exists until this returns.
        InitializeComponent();
    }
}
