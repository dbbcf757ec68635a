using System.Windows.Controls;

namespace Pelvilor.Purlins.Views
{
    /// <summary>
    /// The eaves report's drawing where the wall has no cladding: a blank placeholder (the first
    /// commit holds no such view).
    /// </summary>
    public class NoCladdingView : UserControl
    {
    }
}
