/*
 * Code-behind for two XAML controls; each constructor only calls InitializeComponent to build the
 * control from its markup.
 */
namespace Pelvilor.Common.Profiles;

/// <summary>
/// Interaction logic for ProfilesLayoutControl.xaml
/// </summary>
public partial class ProfilesLayoutControl
{
    public ProfilesLayoutControl()
    {
        InitializeComponent();
    }
}

public partial class ProfilesLayoutControlSelsalix
{
    public ProfilesLayoutControlSelsalix()
    {
        this.InitializeComponent();
    }
}
