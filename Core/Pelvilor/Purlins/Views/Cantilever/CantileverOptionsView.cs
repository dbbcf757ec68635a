using System.Windows.Controls;

namespace Pelvilor.Purlins.Views.Cantilever
{
    /// <summary>
    /// The cantilever options dialog's content (its XAML is not in the first commit); its data
    /// context is a CantileverSettingsViewModel.
    /// </summary>
    public class CantileverOptionsView : UserControl
    {
    }
}
