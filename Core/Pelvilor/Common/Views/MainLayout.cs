using System.Windows.Controls;

namespace Pelvilor.Common.Views
{
    /// <summary>
    /// Base of the main window's content layouts; each layout is a templated content control
    /// styled by its own key.
    /// </summary>
    public class MainLayout : ContentControl
    {
    }
}
