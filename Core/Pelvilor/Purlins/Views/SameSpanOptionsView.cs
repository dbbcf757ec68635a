using System.Windows.Controls;

namespace Pelvilor.Purlins.Views
{
    /// <summary>
    /// The same-span options dialog's content (its XAML is not in the first commit); its data
    /// context is a SameSpanSettingsViewModel.
    /// </summary>
    public class SameSpanOptionsView : UserControl
    {
    }
}
