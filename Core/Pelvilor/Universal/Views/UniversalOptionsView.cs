using System.Windows.Controls;

namespace Pelvilor.Universal.Views
{
    /// <summary>
    /// The trimmer options dialog's content (its XAML is not in the first commit); its data
    /// context is a UniversalOptionsViewModel.
    /// </summary>
    public class UniversalOptionsView : UserControl
    {
    }
}
